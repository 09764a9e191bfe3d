// Stand-in for the Unity engine (no rendering, no physics simulation), written for this game's scripts:
// the base object with Unity's null rules, copying of hierarchies (Instantiate) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Base of every engine object; a destroyed object compares equal to null.</summary>
	public class Object
	{
		private const BindingFlags FIELDS = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal string mName;
		// 0 alive, 1 being destroyed, 2 destroyed.
		internal int mState;

		public string name
		{
			get => this is Component c ? c.gameObject.mName : mName;
			set => (this is Component c ? c.gameObject : this).mName = value;
		}

		private static bool IsNull(Object _o) => (object)_o == null || _o.mState == 2;
		public static bool operator ==(Object _a, Object _b) =>
			(object)_a == null ? IsNull(_b) : (object)_b == null ? IsNull(_a) : ReferenceEquals(_a, _b);
		public static bool operator !=(Object _a, Object _b) => !(_a == _b);
		public static implicit operator bool(Object _o) => !IsNull(_o);

		public static T Instantiate<T>(T _original) where T : Object => (T)Copy(_original, null, default);
		public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation) where T : Object =>
			(T)Copy(_original, _position, _rotation);
		public static Object Instantiate(Object _original) => Copy(_original, null, default);
		public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation) => Copy(_original, _position, _rotation);

		/// <summary>Destroyed at the end of the frame (at once outside a frame).</summary>
		public static void Destroy(Object _obj)
		{
			if(_obj == null) return;
			if(Engine.sInFrame) Engine.sDestroy.Add(_obj);
			else Engine.Kill(_obj);
		}
		public static void DontDestroyOnLoad(Object _target) => ((_target as Component)?.gameObject ?? (GameObject)_target).mKeep = true;

		public static T FindObjectOfType<T>() where T : Object =>
			Engine.sAll.Find(c => c is T && c.mState == 0 && c.gameObject.activeInHierarchy) as T;

		/// <summary>
		/// Copies the whole hierarchy of _original (a GameObject, or the GameObject of a component) and returns
		/// the copy's counterpart of _original. Serialized fields pointing into the hierarchy point into the copy.
		/// </summary>
		private static Object Copy(Object _original, Vector3? _position, Quaternion _rotation)
		{
			var map = new Dictionary<Object, Object>();
			var made = new List<MonoBehaviour>();
			GameObject root = Clone(_original as GameObject ?? ((Component)_original).gameObject, null, map);
			root.mName += "(Clone)";
			if(_position.HasValue)
			{
				root.transform.mLocalPosition = _position.Value;
				root.transform.mLocalRotation = _rotation;
			}
			foreach(KeyValuePair<Object, Object> pair in map)
			{
				if(!(pair.Value is Component copy) || copy is Transform) continue;
				for(Type t = copy.GetType(); t != null; t = t.BaseType)
				{
					foreach(FieldInfo f in t.GetFields(FIELDS))
					{
						if((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)))
						{
							f.SetValue(copy, Remap(f.GetValue(pair.Key), map));
						}
					}
				}
				if(copy is MonoBehaviour m) made.Add(m);
			}
			Engine.Wake(made);
			return map[_original];
		}

		private static GameObject Clone(GameObject _src, Transform _parent, Dictionary<Object, Object> _map)
		{
			var go = new GameObject(_src.mName) { tag = _src.tag, layer = _src.layer, mActiveSelf = _src.mActiveSelf };
			Transform st = _src.transform, dt = go.transform;
			(dt.mLocalPosition, dt.mLocalRotation, dt.mLocalScale) = (st.mLocalPosition, st.mLocalRotation, st.mLocalScale);
			if(_parent != null) dt.Link(_parent);
			_map[_src] = go;
			_map[st] = dt;
			foreach(Component c in _src.mComponents)
			{
				if(c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				if(c is Behaviour b) ((Behaviour)copy).mEnabled = b.mEnabled;
				go.Add(copy);
				_map[c] = copy;
			}
			foreach(Transform child in st.mChildren) Clone(child.gameObject, dt, _map);
			return go;
		}

		private static object Remap(object _value, Dictionary<Object, Object> _map)
		{
			if(_value is Object o) return _map.TryGetValue(o, out Object copy) ? copy : o;
			if(_value is Array a)
			{
				a = (Array)a.Clone();
				for(int ii = 0; ii < a.Length; ii++) a.SetValue(Remap(a.GetValue(ii), _map), ii);
				return a;
			}
			if(_value is IList list && _value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(_value.GetType());
				foreach(object e in list) copy.Add(Remap(e, _map));
				return copy;
			}
			return _value;
		}
	}
}

// Stand-in for the Unity engine (no rendering, no physics simulation), written for this game's scripts:
// the scene object that holds components and children, with activation and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A scene object: a Transform, other components, an active flag, a tag and a layer.</summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true, mKeep;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string _name = "New Game Object")
		{
			mName = _name;
			Add(transform = new Transform());
			Engine.sRoots.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => mActiveSelf;
		public bool activeInHierarchy => mActiveSelf && (transform.mParent == null || transform.mParent.gameObject.activeInHierarchy);
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

		public void SetActive(bool _value)
		{
			mActiveSelf = _value;
			SyncTree();
		}

		public T AddComponent<T>() where T : Component
		{
			T c = Activator.CreateInstance<T>();
			Add(c);
			if(c is MonoBehaviour m) Engine.Wake(new List<MonoBehaviour> { m });
			return c;
		}

		public T GetComponent<T>()
		{
			foreach(Component c in mComponents) if(c is T t) return t;
			return default;
		}

		/// <summary>Components of this object and its descendants, skipping inactive objects.</summary>
		public T[] GetComponentsInChildren<T>() => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.mComponents).OfType<T>().ToArray();

		/// <summary>Calls the named method (private too) on every MonoBehaviour here; nothing when none has it.</summary>
		public void SendMessage(string _method) => Send(_method, null);
		public void SendMessage(string _method, object _arg) => Send(_method, new[] { _arg });
		private void Send(string _method, object[] _args) => Engine.Send(this, _method, _args);

		internal void Add(Component _c)
		{
			_c.mGameObject = this;
			mComponents.Add(_c);
			if(!(_c is Transform)) Engine.sAll.Add(_c);
		}

		/// <summary>This object and its descendants, parents before children.</summary>
		internal List<GameObject> Tree(List<GameObject> _list = null)
		{
			_list ??= new List<GameObject>();
			_list.Add(this);
			foreach(Transform t in transform.mChildren) t.gameObject.Tree(_list);
			return _list;
		}

		/// <summary>Brings the behaviours below into line with their objects' activity (Awake, OnEnable, OnDisable).</summary>
		internal void SyncTree() => Engine.Wake(Tree().SelectMany(g => g.mComponents).OfType<MonoBehaviour>().ToList());
	}
}

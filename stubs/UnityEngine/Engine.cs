// Stand-in for the Unity engine (no rendering, no physics simulation), written for this game's scripts:
// the host's side of the engine. The host builds scenes in code, sets serialized fields, feeds input and runs
// frames; this class keeps the live objects and runs the scripts' lifecycle, coroutines, Invoke and Destroy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's handle on the engine: scene building, frames, input and settings.</summary>
	public static class Engine
	{
		/// <summary>Builds the named scene's objects; Application.LoadLevel calls it inside Build.</summary>
		public static Action<string> SceneLoader;
		/// <summary>Raised by Reset so that other stand-ins drop their static state.</summary>
		public static event Action Cleared;
		/// <summary>env NETWORK=off: NotReachable, else ReachableViaLocalAreaNetwork.</summary>
		public static NetworkReachability Reachability;
		/// <summary>env LANG starting with "ja": Japanese, else English.</summary>
		public static SystemLanguage Language;
		/// <summary>Set by Application.Quit: the host ends after the frame that asked for it.</summary>
		public static bool Quitting;
		/// <summary>The live root objects, in order.</summary>
		public static GameObject[] Roots => sRoots.ToArray();

		internal static readonly List<Component> sAll = new List<Component>();
		internal static readonly List<GameObject> sRoots = new List<GameObject>();
		internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>(), sInvokes = new List<Coroutine>();
		internal static readonly List<Object> sDestroy = new List<Object>();
		private static readonly List<Action> sPosted = new List<Action>();
		private static List<MonoBehaviour> sHeld = new List<MonoBehaviour>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> sMethods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static int sFrame, sBuildDepth;
		internal static bool sInFrame;
		internal static string sLoad;

		static Engine() => ReadSettings();

		/// <summary>
		/// Runs _build with Awake/OnEnable held back, then Awake and then OnEnable for every behaviour made in it
		/// whose object is active, as after a scene load.
		/// </summary>
		public static void Build(Action _build)
		{
			sBuildDepth++;
			_build();
			if(--sBuildDepth > 0) return;
			List<MonoBehaviour> held = sHeld;
			sHeld = new List<MonoBehaviour>();
			Wake(held);
		}

		/// <summary>Sets a field by name (private too, or declared in a base class), as scene loading does.</summary>
		public static void SetField(object _target, string _name, object _value)
		{
			for(Type t = _target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(_name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(f == null) continue;
				f.SetValue(_target, f.FieldType.IsPrimitive && _value is IConvertible ? Convert.ChangeType(_value, f.FieldType) : _value);
				return;
			}
			throw new MissingFieldException(_target.GetType().Name, _name);
		}

		/// <summary>
		/// One frame: posted actions, Start, each active body moved by its velocity, FixedUpdate, Update, coroutines,
		/// Invoke timers, Destroy requests, then a pending level load.
		/// </summary>
		public static void Frame(float _deltaTime)
		{
			sFrame++;
			sInFrame = true;
			Time.deltaTime = Time.unscaledDeltaTime = _deltaTime;
			Input.Begin();
			Action[] posted = sPosted.ToArray();
			sPosted.Clear();
			foreach(Action a in posted) Guard(a);
			foreach(MonoBehaviour m in Behaviours())
			{
				if(m.mLive && !m.mStarted && m.mState == 0)
				{
					m.mStarted = true;
					Call(m, "Start", null);
				}
			}
			foreach(Rigidbody2D b in sAll.OfType<Rigidbody2D>().ToList())
			{
				if(b.mState == 0 && b.gameObject.activeInHierarchy) b.position += b.velocity * _deltaTime;
			}
			Each("FixedUpdate");
			Each("Update");
			Tick(sCoroutines, _deltaTime);
			Tick(sInvokes, _deltaTime);
			FlushDestroy();
			if(sLoad != null)
			{
				Load();
				FlushDestroy();
			}
			sInFrame = false;
			Input.End();
		}

		/// <summary>Runs _action at the start of the next frame.</summary>
		public static void Post(Action _action) => sPosted.Add(_action);

		/// <summary>Destroys everything and forgets all state (PlayerPrefs memory, input, timers, load), then raises Cleared.</summary>
		public static void Reset()
		{
			sInFrame = false;
			sBuildDepth = 0;
			foreach(GameObject g in Roots) Kill(g);
			sAll.Clear();
			sRoots.Clear();
			sCoroutines.Clear();
			sInvokes.Clear();
			sDestroy.Clear();
			sPosted.Clear();
			sHeld.Clear();
			sLoad = null;
			Quitting = false;
			PlayerPrefs.Clear();
			Input.Reset();
			Application.loadedLevelName = "";
			Time.deltaTime = Time.unscaledDeltaTime = 0;
			ReadSettings();
			Cleared?.Invoke();
		}

		/// <summary>Mouse button 0 held or not at a screen point, from the next frame on.</summary>
		public static void SetTouch(bool _held, Vector3 _screenPos)
		{
			Input.sNextHeld = _held;
			Input.sNextPos = _screenPos;
		}
		/// <summary>GetKeyDown(_key) is true during the next frame only.</summary>
		public static void PressKey(KeyCode _key) => Input.sNextKeys.Add(_key);

		private static void ReadSettings()
		{
			Reachability = Environment.GetEnvironmentVariable("NETWORK") == "off"
				? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
			Language = (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
		}

		private static List<MonoBehaviour> Behaviours() => sAll.OfType<MonoBehaviour>().ToList();
		private static void Each(string _method)
		{
			foreach(MonoBehaviour m in Behaviours()) if(m.mStarted && m.mLive && m.mState == 0) Call(m, _method, null);
		}

		/// <summary>Advances coroutines or Invoke timers made before this frame.</summary>
		private static void Tick(List<Coroutine> _list, float _deltaTime)
		{
			foreach(Coroutine r in _list.ToArray())
			{
				if(r.mDone || r.mFrame == sFrame) continue;
				if(r.mOwner.mState == 2) r.mDone = true;
				else if((r.mWait -= _deltaTime) > 1e-5f) continue;
				else if(r.mMethod == null) r.Step();
				else
				{
					r.mDone = true;
					Call(r.mOwner, r.mMethod, null);
				}
			}
			_list.RemoveAll(r => r.mDone);
		}

		private static void FlushDestroy()
		{
			while(sDestroy.Count > 0)
			{
				Object o = sDestroy[0];
				sDestroy.RemoveAt(0);
				Kill(o);
			}
		}

		/// <summary>Destroys every root not kept by DontDestroyOnLoad, then builds the pending level.</summary>
		internal static void Load()
		{
			string name = sLoad;
			sLoad = null;
			foreach(GameObject g in Roots) if(!g.mKeep) Kill(g);
			Application.loadedLevelName = name;
			Build(() => SceneLoader(name));
		}

		/// <summary>Awake for the active ones, then OnEnable / OnDisable as due; held back while building.</summary>
		internal static void Wake(List<MonoBehaviour> _list)
		{
			if(sBuildDepth > 0)
			{
				sHeld.AddRange(_list);
				return;
			}
			_list.ForEach(m => m.Awaken());
			_list.ForEach(m => m.Sync());
		}

		/// <summary>Destroys an object (its whole hierarchy) or a component now: OnDisable, then OnDestroy.</summary>
		internal static void Kill(Object _obj)
		{
			if(_obj.mState != 0 || _obj is Transform) return;
			var go = _obj as GameObject;
			List<GameObject> tree = go?.Tree() ?? new List<GameObject>();
			List<Component> list = go is null ? new List<Component> { (Component)_obj } : tree.SelectMany(g => g.mComponents).ToList();
			tree.ForEach(g => g.mState = 1);
			list.ForEach(c => c.mState = 1);
			list.ForEach(c => c.Sync(true));
			foreach(MonoBehaviour m in list.OfType<MonoBehaviour>()) if(m.mAwoken) Call(m, "OnDestroy", null);
			list.ForEach(c => c.mState = 2);
			sAll.RemoveAll(c => c.mState == 2);
			tree.ForEach(g => g.mState = 2);
			if(go is null)
			{
				((Component)_obj).gameObject.mComponents.Remove((Component)_obj);
				return;
			}
			go.transform.Link(null);
			sRoots.Remove(go);
		}

		/// <summary>
		/// Host side: calls the named method on every MonoBehaviour of the object, as SendMessage does, with any
		/// number of arguments, the missing optional ones taking their defaults; false when none has it.
		/// </summary>
		public static bool Send(GameObject _obj, string _method, object[] _args)
		{
			bool found = false;
			foreach(MonoBehaviour m in _obj.mComponents.OfType<MonoBehaviour>().ToArray()) found |= Call(m, _method, _args);
			return found;
		}

		/// <summary>Calls the named method (private too, base classes too) if the target has it; one taking none if not.</summary>
		internal static bool Call(object _target, string _method, object[] _args)
		{
			int n = _args?.Length ?? 0;
			MethodInfo mi = Find(_target.GetType(), _method, n) ?? (n == 1 ? Find(_target.GetType(), _method, 0) : null);
			if(mi == null) return false;
			object[] args = mi.GetParameters().Select((_p, _i) => _i < n ? _args[_i] : _p.DefaultValue).ToArray();
			Guard(() => mi.Invoke(_target, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null));
			return true;
		}
		private static MethodInfo Find(Type _type, string _method, int _args)
		{
			if(sMethods.TryGetValue((_type, _method, _args), out MethodInfo mi)) return mi;
			for(Type t = _type; t != null && mi == null; t = t.BaseType)
			{
				mi = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == _method && m.GetParameters().Length >= _args && m.GetParameters().Count(p => !p.IsOptional) <= _args);
			}
			return sMethods[(_type, _method, _args)] = mi;
		}

		/// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
		private static void Guard(Action _action)
		{
			try
			{
				_action();
			}
			catch(Exception e)
			{
				Report(e);
			}
		}
		internal static void Report(Exception _e) => Console.Error.WriteLine("Exception: " + _e);
	}
}

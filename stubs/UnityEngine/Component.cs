// Stand-in for the Unity engine (no rendering, no physics simulation), written for this game's scripts:
// components, behaviours and the scripts' base class with its lifecycle, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A part of a GameObject.</summary>
	public class Component : Object
	{
		internal GameObject mGameObject;
		public GameObject gameObject => mGameObject;
		public Transform transform => mGameObject.transform;
		public string tag
		{
			get => mGameObject.tag;
			set => mGameObject.tag = value;
		}
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public T GetComponent<T>() => mGameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => mGameObject.GetComponentsInChildren<T>();
		public void SendMessage(string _method) => mGameObject.SendMessage(_method);
		public void SendMessage(string _method, object _arg) => mGameObject.SendMessage(_method, _arg);
		internal virtual void Sync(bool _dying = false)
		{
		}
	}

	/// <summary>A component that can be switched off.</summary>
	public class Behaviour : Component
	{
		internal bool mEnabled = true;
		public bool enabled
		{
			get => mEnabled;
			set
			{
				mEnabled = value;
				Sync();
			}
		}
	}

	/// <summary>
	/// Base of the game's scripts. Awake, OnEnable, Start, FixedUpdate, Update, OnDisable and OnDestroy are
	/// found by name (private too, base classes too) and called by the engine.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mLive, mStarted;

		/// <summary>Runs the routine up to its first yield now, the rest on later frames.</summary>
		public Coroutine StartCoroutine(IEnumerator _routine)
		{
			var r = new Coroutine { mOwner = this };
			r.mStack.Push(_routine);
			Engine.sCoroutines.Add(r);
			r.Step();
			return r;
		}
		public void Invoke(string _method, float _time) =>
			Engine.sInvokes.Add(new Coroutine { mOwner = this, mMethod = _method, mWait = _time });
		public static void print(object _message) => Console.WriteLine(_message);

		internal void Awaken()
		{
			if(mAwoken || mState != 0 || !gameObject.activeInHierarchy) return;
			mAwoken = true;
			Engine.Call(this, "Awake", null);
		}

		/// <summary>Awake when first active, OnEnable / OnDisable when enabled-and-active changes.</summary>
		internal override void Sync(bool _dying = false)
		{
			if(Engine.sBuildDepth > 0 && !_dying || mState == 2) return;
			if(!_dying) Awaken();
			bool active = !_dying && gameObject.activeInHierarchy;
			if(!active) Engine.sCoroutines.ForEach(r => r.mDone |= r.mOwner == this);
			if(active && mEnabled == mLive) return;
			if(!active && !mLive) return;
			mLive = !mLive;
			Engine.Call(this, mLive ? "OnEnable" : "OnDisable", null);
		}
	}

	/// <summary>A running coroutine (or a pending Invoke when mMethod is set).</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour mOwner;
		internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal string mMethod;
		internal float mWait;
		internal int mFrame = Engine.sFrame;
		internal bool mDone;

		/// <summary>Runs to the next yield: null waits a frame, WaitForSeconds waits its time, an IEnumerator runs nested.</summary>
		internal void Step()
		{
			try
			{
				while(mStack.Count > 0 && !mDone)
				{
					IEnumerator top = mStack.Peek();
					if(!top.MoveNext())
					{
						mStack.Pop();
					}
					else if(top.Current is IEnumerator inner)
					{
						mStack.Push(inner);
					}
					else
					{
						mWait = (top.Current as WaitForSeconds)?.mSeconds ?? 0;
						return;
					}
				}
			}
			catch(Exception e)
			{
				Engine.Report(e);
			}
			mDone = true;
		}
	}
}

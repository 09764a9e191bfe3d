// Stand-in for the Unity engine (no rendering, no physics simulation), written for this game's scripts:
// position, rotation and scale of an object relative to its parent, and the parent/children links.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Local position, rotation and scale under a parent. A world point p of this space is
	/// parent.TransformPoint(localPosition + localRotation * (localScale * p)).
	/// </summary>
	public class Transform : Component
	{
		internal Vector3 mLocalPosition, mLocalScale = Vector3.one;
		internal Quaternion mLocalRotation = Quaternion.identity;
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition
		{
			get => mLocalPosition;
			set => mLocalPosition = value;
		}
		public Quaternion localRotation
		{
			get => mLocalRotation;
			set => mLocalRotation = value;
		}
		public Vector3 localScale
		{
			get => mLocalScale;
			set => mLocalScale = value;
		}
		public Vector3 localEulerAngles
		{
			get => mLocalRotation.eulerAngles;
			set => mLocalRotation = Quaternion.Euler(value.x, value.y, value.z);
		}
		public Vector3 position
		{
			get => mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition);
			set => mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation;
			set => mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value;
		}
		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}
		internal Vector3 lossyScale => mParent == null ? mLocalScale : Mul(mParent.lossyScale, mLocalScale);

		/// <summary>Setting it keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get => mParent;
			set
			{
				if((object)value == mParent) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Link(value);
				position = p;
				rotation = r;
				mLocalScale = value == null ? s : Div(s, value.lossyScale);
				gameObject.SyncTree();
			}
		}
		public int childCount => mChildren.Count;
		public Transform GetChild(int _index) => mChildren[_index];

		/// <summary>Turns by Euler angles in local space.</summary>
		public void Rotate(float _x, float _y, float _z) => mLocalRotation = mLocalRotation * Quaternion.Euler(_x, _y, _z);

		public Vector3 TransformPoint(Vector3 _p)
		{
			Vector3 p = mLocalPosition + mLocalRotation * Mul(mLocalScale, _p);
			return mParent == null ? p : mParent.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint(Vector3 _p)
		{
			Vector3 p = mParent == null ? _p : mParent.InverseTransformPoint(_p);
			return Div(Quaternion.Inverse(mLocalRotation) * (p - mLocalPosition), mLocalScale);
		}

		internal void Link(Transform _parent)
		{
			if(mParent == null) Engine.sRoots.Remove(gameObject);
			else mParent.mChildren.Remove(this);
			mParent = _parent;
			if(_parent == null) Engine.sRoots.Add(gameObject);
			else _parent.mChildren.Add(this);
		}
		private static Vector3 Mul(Vector3 _a, Vector3 _b) => new Vector3(_a.x * _b.x, _a.y * _b.y, _a.z * _b.z);
		private static Vector3 Div(Vector3 _a, Vector3 _b) => new Vector3(_a.x / _b.x, _a.y / _b.y, _a.z / _b.z);
	}
}

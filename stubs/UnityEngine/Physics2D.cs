// Stand-in for the Unity engine (no rendering, no physics simulation), written for this game's scripts:
// 2D bodies and colliders hold their values and answer geometric questions; each frame a body moves by its velocity
// (no gravity, no collisions).
// Contacts are delivered by the host with SendMessage("OnCollisionEnter2D", new Collision2D(...)) etc.
using System;

namespace UnityEngine
{
	public enum ForceMode2D
	{
		Force,
		Impulse
	}

	/// <summary>A 2D body: its velocity moves it each frame, forces change it; its position and angle are its transform's.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float mass = 1, angularDrag = 0.05f, gravityScale = 1;
		public Vector2 position
		{
			get => transform.position;
			set => transform.position = new Vector3(value.x, value.y, transform.position.z);
		}
		public void MoveRotation(float _angle) => transform.rotation = Quaternion.Euler(0, 0, _angle);
		public void AddForce(Vector2 _force, ForceMode2D _mode = ForceMode2D.Force) =>
			velocity += _force / mass * (_mode == ForceMode2D.Impulse ? 1 : Time.deltaTime);
	}

	/// <summary>A 2D shape on its object's transform.</summary>
	public abstract class Collider2D : Behaviour
	{
		/// <summary>World axis-aligned box around the shape.</summary>
		public abstract Bounds bounds { get; }
		public abstract bool OverlapPoint(Vector2 _point);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one, center;
		public override Bounds bounds
		{
			get
			{
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0), max = -min;
				for(int ii = 0; ii < 4; ii++)
				{
					Vector3 p = transform.TransformPoint(new Vector3(center.x + size.x * ((ii & 1) - 0.5f), center.y + size.y * ((ii >> 1) - 0.5f), 0));
					min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), p.z);
					max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), p.z);
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
		public override bool OverlapPoint(Vector2 _point)
		{
			Vector3 p = transform.InverseTransformPoint(new Vector3(_point.x, _point.y, transform.position.z));
			return Math.Abs(p.x - center.x) <= size.x * 0.5f && Math.Abs(p.y - center.y) <= size.y * 0.5f;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		private float WorldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
		public override Bounds bounds => new Bounds(transform.position, new Vector3(2, 2, 0) * WorldRadius);
		public override bool OverlapPoint(Vector2 _point) => Vector2.Distance(_point, transform.position) <= WorldRadius;
	}

	/// <summary>One touching point of a contact.</summary>
	public struct ContactPoint2D
	{
		public Vector2 point;
		public Collider2D collider, otherCollider;
		public ContactPoint2D(Vector2 _point, Collider2D _collider, Collider2D _otherCollider) =>
			(point, collider, otherCollider) = (_point, _collider, _otherCollider);
	}

	/// <summary>A contact as the receiver sees it: collider is the incoming object's, otherCollider its own.</summary>
	public class Collision2D
	{
		public Collider2D collider, otherCollider;
		public ContactPoint2D[] contacts;
		public Collision2D(Collider2D _collider, Collider2D _otherCollider, ContactPoint2D[] _contacts) =>
			(collider, otherCollider, contacts) = (_collider, _otherCollider, _contacts);
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}
}

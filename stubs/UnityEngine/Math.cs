// Stand-in for the Unity engine (no rendering, no physics simulation), written for this game's scripts:
// vectors, rotations, colours, Mathf and Bounds, with Unity's conventions (approximate == on vectors and
// colours, Euler angles applied about z, then x, then y, in degrees).
using System;

namespace UnityEngine
{
	/// <summary>A 2D vector.</summary>
	public struct Vector2
	{
		public float x, y;
		public Vector2(float _x, float _y) => (x, y) = (_x, _y);
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 one => new Vector2(1, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public static float Distance(Vector2 _a, Vector2 _b) => (_a - _b).magnitude;
		public static Vector2 operator +(Vector2 _a, Vector2 _b) => new Vector2(_a.x + _b.x, _a.y + _b.y);
		public static Vector2 operator -(Vector2 _a, Vector2 _b) => new Vector2(_a.x - _b.x, _a.y - _b.y);
		public static Vector2 operator *(Vector2 _a, float _d) => new Vector2(_a.x * _d, _a.y * _d);
		public static Vector2 operator /(Vector2 _a, float _d) => new Vector2(_a.x / _d, _a.y / _d);
		public static bool operator ==(Vector2 _a, Vector2 _b) => ((Vector3)(_a - _b)).Sq < 1e-10f;
		public static bool operator !=(Vector2 _a, Vector2 _b) => !(_a == _b);
		public static implicit operator Vector3(Vector2 _v) => new Vector3(_v.x, _v.y, 0);
		public static implicit operator Vector2(Vector3 _v) => new Vector2(_v.x, _v.y);
	}

	/// <summary>A 3D vector.</summary>
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float _x, float _y, float _z) => (x, y, z) = (_x, _y, _z);
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		internal float Sq => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(Sq);
		public static float Distance(Vector3 _a, Vector3 _b) => (_a - _b).magnitude;
		public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t) => _a + (_b - _a) * Mathf.Clamp01(_t);
		public static Vector3 operator +(Vector3 _a, Vector3 _b) => new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
		public static Vector3 operator -(Vector3 _a, Vector3 _b) => new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
		public static Vector3 operator -(Vector3 _a) => new Vector3(-_a.x, -_a.y, -_a.z);
		public static Vector3 operator *(Vector3 _a, float _d) => new Vector3(_a.x * _d, _a.y * _d, _a.z * _d);
		public static Vector3 operator *(float _d, Vector3 _a) => _a * _d;
		public static Vector3 operator /(Vector3 _a, float _d) => new Vector3(_a.x / _d, _a.y / _d, _a.z / _d);
		public static bool operator ==(Vector3 _a, Vector3 _b) => (_a - _b).Sq < 1e-10f;
		public static bool operator !=(Vector3 _a, Vector3 _b) => !(_a == _b);
	}

	/// <summary>A rotation (unit quaternion).</summary>
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float _x, float _y, float _z, float _w) => (x, y, z, w) = (_x, _y, _z, _w);
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion AngleAxis(float _angle, Vector3 _axis)
		{
			Vector3 n = _axis / _axis.magnitude * Mathf.Sin(_angle * Mathf.Deg2Rad * 0.5f);
			return new Quaternion(n.x, n.y, n.z, Mathf.Cos(_angle * Mathf.Deg2Rad * 0.5f));
		}
		/// <summary>Rotation about z, then about x, then about y (degrees).</summary>
		public static Quaternion Euler(float _x, float _y, float _z) =>
			AngleAxis(_y, new Vector3(0, 1, 0)) * AngleAxis(_x, new Vector3(1, 0, 0)) * AngleAxis(_z, new Vector3(0, 0, 1));
		public static Quaternion Inverse(Quaternion _q) => new Quaternion(-_q.x, -_q.y, -_q.z, _q.w);

		/// <summary>The angles Euler takes back to this rotation, each in [0, 360).</summary>
		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2 * (y * z - w * x);
				if(Math.Abs(m12) > 0.99999f)
				{
					return new Vector3(Deg(-Math.Sign(m12) * Math.PI / 2), Deg(Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z))), 0);
				}
				return new Vector3(Deg(Math.Asin(-m12)), Deg(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
					Deg(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}
		private static float Deg(double _rad)
		{
			float d = (float)(_rad * 180 / Math.PI % 360);
			d = d < 0 ? d + 360 : d + 0f;
			return d >= 360 ? d - 360 : d;
		}
		public static Quaternion operator *(Quaternion _a, Quaternion _b) => new Quaternion(
			_a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
			_a.w * _b.y - _a.x * _b.z + _a.y * _b.w + _a.z * _b.x,
			_a.w * _b.z + _a.x * _b.y - _a.y * _b.x + _a.z * _b.w,
			_a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
		public static Vector3 operator *(Quaternion _q, Vector3 _v)
		{
			Vector3 u = new Vector3(_q.x, _q.y, _q.z);
			Vector3 t = Cross(u, _v) * 2;
			return _v + t * _q.w + Cross(u, t);
		}
		private static Vector3 Cross(Vector3 _a, Vector3 _b) => new Vector3(_a.y * _b.z - _a.z * _b.y, _a.z * _b.x - _a.x * _b.z, _a.x * _b.y - _a.y * _b.x);
	}

	/// <summary>An RGBA colour, channels 0 to 1.</summary>
	public struct Color
	{
		public float r, g, b, a;
		public Color(float _r, float _g, float _b, float _a) => (r, g, b, a) = (_r, _g, _b, _a);
		public Color(float _r, float _g, float _b) : this(_r, _g, _b, 1)
		{
		}
		public static Color white => new Color(1, 1, 1, 1);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
		public static Color operator *(Color _a, Color _b) => new Color(_a.r * _b.r, _a.g * _b.g, _a.b * _b.b, _a.a * _b.a);
		public static Color operator *(Color _a, float _d) => new Color(_a.r * _d, _a.g * _d, _a.b * _d, _a.a * _d);
		public static bool operator ==(Color _a, Color _b)
		{
			float dr = _a.r - _b.r, dg = _a.g - _b.g, db = _a.b - _b.b, da = _a.a - _b.a;
			return dr * dr + dg * dg + db * db + da * da < 1e-10f;
		}
		public static bool operator !=(Color _a, Color _b) => !(_a == _b);
	}

	/// <summary>Float maths in Unity's names.</summary>
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Sin(float _f) => (float)Math.Sin(_f);
		public static float Cos(float _f) => (float)Math.Cos(_f);
		public static float Atan2(float _y, float _x) => (float)Math.Atan2(_y, _x);
		public static float Clamp(float _v, float _min, float _max) => _v < _min ? _min : _v > _max ? _max : _v;
		public static float Clamp01(float _v) => Clamp(_v, 0, 1);
		/// <summary>
		/// Repeat is private in this stub, while Unity's Mathf.Repeat is public, so here scripts
		/// reach it only through PingPong.
		/// </summary>
		private static float Repeat(float _t, float _length) => Clamp(_t - (float)Math.Floor(_t / _length) * _length, 0, _length);
		public static float PingPong(float _t, float _length)
		{
			_t = Repeat(_t, _length * 2);
			return _length - Math.Abs(_t - _length);
		}
		public static int RoundToInt(float _f) => (int)Math.Round(_f);
	}

	/// <summary>An axis-aligned box.</summary>
	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 _center, Vector3 _size) => (center, size) = (_center, _size);
		public Vector3 min => center - size * 0.5f;
		public Vector3 max => center + size * 0.5f;
	}
}

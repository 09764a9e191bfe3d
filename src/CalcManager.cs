using UnityEngine;

/// <summary>
/// Shared scratch vectors and small geometry helpers.
/// </summary>
public static class CalcManager
{
	public enum AXIS
	{
		X,
		Y,
		Z
	}
	public static Vector3 mCalcVector3;
	public static Vector2 mCalcVector2;
	public static Vector3 mVector3Zero = Vector3.zero;

	public static float Length(Vector3 _a, Vector3 _b)
	{
		return Vector3.Distance(_a, _b);
	}
	/// <summary>
	/// _pos turned about _center by _angle degrees around _axis; about Z a positive angle turns
	/// counter-clockwise and a negative one clockwise, e.g. up by -90 gives right.
	/// </summary>
	public static Vector3 PosRotation2D(Vector3 _pos, Vector3 _center, float _angle, AXIS _axis)
	{
		Vector3 axis = new Vector3(_axis == AXIS.X ? 1f : 0f, _axis == AXIS.Y ? 1f : 0f, _axis == AXIS.Z ? 1f : 0f);
		return Quaternion.AngleAxis(_angle, axis) * (_pos - _center) + _center;
	}
	/// <summary>
	/// True when the direction from _center to _pos lies from _from to _to degrees, angles growing
	/// clockwise from straight up (up 0, right 90, down 180, left 270 = -90), taken modulo 360:
	/// (-90, 90) is the upper half, (90, 270) the lower half.
	/// </summary>
	public static bool CheckRotArea(Vector3 _center, Vector3 _pos, float _from, float _to)
	{
		float angle = Mathf.Atan2(_pos.x - _center.x, _pos.y - _center.y) * Mathf.Rad2Deg;
		return ((angle - _from) % 360f + 360f) % 360f <= _to - _from;
	}
}

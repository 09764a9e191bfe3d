/*
 * Each method reads the Transform's localScale, localPosition or localEulerAngles into a local
 * Vector3, changes one part and writes the whole vector back. A component of a struct returned by
 * a property cannot be assigned in place in C#.
 */
using UnityEngine;

/// <summary>
/// Shortcuts that change one part of a transform's local values.
/// </summary>
public static class TransformExtension
{
	public static void SetLocalScaleX(this Transform _transform, float _x)
	{
		Vector3 scale = _transform.localScale;
		scale.x = _x;
		_transform.localScale = scale;
	}
	public static void SetLocalScaleY(this Transform _transform, float _y)
	{
		Vector3 scale = _transform.localScale;
		scale.y = _y;
		_transform.localScale = scale;
	}
	public static void SetLocalPositionY(this Transform _transform, float _y)
	{
		Vector3 pos = _transform.localPosition;
		pos.y = _y;
		_transform.localPosition = pos;
	}
	public static void SetLocalPositionZ(this Transform _transform, float _z)
	{
		Vector3 pos = _transform.localPosition;
		pos.z = _z;
		_transform.localPosition = pos;
	}
	public static void SetLocalPosition(this Transform _transform, float _x, float _y, float _z)
	{
		_transform.localPosition = new Vector3(_x, _y, _z);
	}
	public static void AddLocalPosition(this Transform _transform, float _x, float _y, float _z)
	{
		_transform.localPosition += new Vector3(_x, _y, _z);
	}
	/// <summary>
	/// The angle is read back as Unity reports it and the sum is written unwrapped. For example,
	/// 350 plus 20 writes 370, which a later read gives as 10.
	/// </summary>
	public static void AddEulerAnglesZ(this Transform _transform, float _z)
	{
		Vector3 angles = _transform.localEulerAngles;
		angles.z += _z;
		_transform.localEulerAngles = angles;
	}
}

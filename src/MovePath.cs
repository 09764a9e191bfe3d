using UnityEngine;

/// <summary>
/// Points walked back and forth: from index 0, Next() gives 1, 2, 1, 0, 1, ... for three points.
/// </summary>
public class MovePath
{
	public Transform[] Path { get; private set; }
	private int mIndex;
	private int mStep;

	public MovePath(Transform[] _path, Direction _dir)
	{
		Path = _path;
		mStep = _dir == Direction.Foward ? 1 : -1;
	}

	/// <summary>
	/// Steps to the next point, turning back at either end.
	/// </summary>
	public Transform Next()
	{
		if(mIndex + mStep < 0 || mIndex + mStep >= Path.Length)
		{
			mStep = -mStep;
		}
		mIndex += mStep;
		return Path[mIndex];
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// The touch (mouse button 0) and its world point through the main camera.
/// </summary>
public class TouchManager : MonoBehaviour
{
	// The touch's screen point as it was at the end of the last frame.
	private Vector3 mPrevTouchPos;

	private void Start()
	{
		StartCoroutine(_KeepPrevTouchPos());
	}
	/// <summary>
	/// Runs after every Update of the frame, so CheckTouchMove gives the same answer whichever
	/// script asks first.
	/// </summary>
	private IEnumerator _KeepPrevTouchPos()
	{
		while(true)
		{
			mPrevTouchPos = Input.mousePosition;
			yield return null;
		}
	}
	public bool CheckTouchDown()
	{
		return Input.GetMouseButtonDown(0);
	}
	/// <summary>
	/// Held (not the frame it went down) and moved since the last frame.
	/// </summary>
	public bool CheckTouchMove()
	{
		return Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0) && Input.mousePosition != mPrevTouchPos;
	}
	public bool CheckTouchUp()
	{
		return Input.GetMouseButtonUp(0);
	}
	public Vector3 GetTouchPos()
	{
		return Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}
	/// <summary>
	/// True when the touch's world point lies in _obj's Collider2D.
	/// </summary>
	public bool CheckHitObject(GameObject _obj)
	{
		return _obj.GetComponent<Collider2D>().OverlapPoint(GetTouchPos());
	}
}

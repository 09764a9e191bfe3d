using UnityEngine;

/// <summary>
/// The game camera of the scene.
/// </summary>
public class GlobalCameraManager : MonoBehaviour
{
	[SerializeField,Header("カメラ")]private Camera mCamera;

	/// <summary>
	/// The camera's view height in world units.
	/// </summary>
	public float GetHeight()
	{
		return mCamera.orthographicSize * 2f;
	}
}

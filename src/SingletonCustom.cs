using UnityEngine;

/// <summary>
/// Gives scene-wide access to one component: Instance is the live T in the scene, looked up on
/// first use and looked up again once the one it held is destroyed (e.g. by a scene load).
/// </summary>
public class SingletonCustom<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T mInstance;

	public static T Instance
	{
		get
		{
			if(mInstance == null)
			{
				mInstance = FindObjectOfType<T>();
			}
			return mInstance;
		}
	}
}

using UnityEngine;

/// <summary>
/// The lock cover on a locked stage slot.
/// </summary>
public class EditSelect_Lock : MonoBehaviour
{
	[SerializeField, Header("鍵")] private tk2dSprite mSprite;

	/// <summary>
	/// Greys the lock to show that the points to unlock it are short.
	/// </summary>
	public void DontUnlock()
	{
		mSprite.color = Color.gray;
	}
}

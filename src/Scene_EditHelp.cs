using UnityEngine;

/// <summary>
/// The edit mode's help panel, opened on the first visit and closed by its close button.
/// </summary>
public class Scene_EditHelp : MonoBehaviour
{
	public enum HELP_TYPE
	{
		STAGE_EDIT_ONLY,
	}

	[SerializeField, Header("ヘルプパネル")] private GameObject mHelpPanel;

	public void OpenHelp(HELP_TYPE _type)
	{
		mHelpPanel.SetActive(true);
	}

	public bool IsShow()
	{
		return mHelpPanel.activeSelf;
	}

	public void ClickClose()
	{
		mHelpPanel.SetActive(false);
	}
}

// Stand-in for the native dialog plug-in: there are no system dialogs, so it keeps the button labels set for them
// and prints a shown dialog's text with them.
using UnityEngine;

/// <summary>
/// The system's native dialogs; the game sets their button labels and shows them with a text.
/// </summary>
public class DialogManager
{
	private static DialogManager mInstance;
	private string mDecideLabel;
	private string mCancelLabel;
	private string mCloseLabel;

	public static DialogManager Instance
	{
		get
		{
			return mInstance ??= new DialogManager();
		}
	}

	public void SetLabel(string _decide, string _cancel, string _close)
	{
		mDecideLabel = _decide;
		mCancelLabel = _cancel;
		mCloseLabel = _close;
	}

	public void ShowDialog(string _text)
	{
		Debug.Log("Dialog: " + _text + " [" + mDecideLabel + " | " + mCancelLabel + " | " + mCloseLabel + "]");
	}
}

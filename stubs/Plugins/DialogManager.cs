// Stand-in for the native dialog plug-in: there are no system dialogs, so it only keeps the button labels set for
// them. Engine.Cleared drops the instance.
using UnityEngine;

/// <summary>
/// The system's native dialogs; the game sets their button labels.
/// </summary>
public class DialogManager
{
	private static DialogManager mInstance;
	private string mDecideLabel;
	private string mCancelLabel;
	private string mCloseLabel;

	static DialogManager()
	{
		Engine.Cleared += () => mInstance = null;
	}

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
}

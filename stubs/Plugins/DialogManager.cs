// Stand-in for the native dialog plug-in: there are no system dialogs, so it only keeps the button labels set for
// them.
/// <summary>
/// The system's native dialogs; the game sets their button labels.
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
}

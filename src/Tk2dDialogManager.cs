using UnityEngine;

/// <summary>
/// One dialog at a time with a yes button and, for two-button dialogs, a no button. Each button
/// closes the dialog, then sends the method given for it, if any, to its target.
/// </summary>
public class Tk2dDialogManager : MonoBehaviour
{
	private const string OK_LABEL = "OK";
	[SerializeField,Header("ダイアログ")]private GameObject mDialogRoot;
	[SerializeField,Header("本文")]private TextMesh mText;
	[SerializeField,Header("はいボタン文字")]private TextMesh mYesLabel;
	[SerializeField,Header("いいえボタン文字")]private TextMesh mNoLabel;
	[SerializeField,Header("いいえボタン")]private GameObject mNoButton;
	[SerializeField,Header("枠")]private tk2dSlicedController mFrame;
	[SerializeField,Header("標準の文字サイズ")]private float mDefaultTextSize = 1f;
	[SerializeField,Header("標準の幅")]private float mDefaultWidth = 600f;
	[SerializeField,Header("標準の高さ")]private float mDefaultHeight = 400f;

	private GameObject mYesTarget;
	private string mYesMethod;
	private GameObject mNoTarget;
	private string mNoMethod;

	public void OpenDialog(string _text)
	{
		OpenDialog(_text, -1f, 0f, mDefaultWidth);
	}
	public void OpenDialog(string _text, float _textSize, float _offsetY, float _width)
	{
		Open(_text, null, null, null, null, OK_LABEL, null, _textSize, _offsetY, _width, mDefaultHeight);
	}
	/// <summary>
	/// One button that sends _method to _target.
	/// </summary>
	public void OpenDialog(string _text, GameObject _target, string _method)
	{
		Open(_text, _target, _method, null, null, OK_LABEL, null, -1f, 0f, mDefaultWidth, mDefaultHeight);
	}
	/// <summary>
	/// The yes button sends _method to _target; no just closes.
	/// </summary>
	public void OpenDialog(string _text, GameObject _target, string _method, string _yesLabel, string _noLabel)
	{
		OpenDialog(_text, _target, _method, _yesLabel, _noLabel, -1f, 0f, mDefaultWidth, mDefaultHeight);
	}
	public void OpenDialog(string _text, GameObject _target, string _method, string _yesLabel, string _noLabel,
		float _textSize, float _offsetY, float _width, float _height)
	{
		Open(_text, _target, _method, null, null, _yesLabel, _noLabel, _textSize, _offsetY, _width, _height);
	}
	public void OpenDialog(string _text, GameObject _yesTarget, string _yesMethod, GameObject _noTarget, string _noMethod,
		string _yesLabel, string _noLabel)
	{
		Open(_text, _yesTarget, _yesMethod, _noTarget, _noMethod, _yesLabel, _noLabel, -1f, 0f, mDefaultWidth, mDefaultHeight);
	}
	/// <summary>
	/// A null _noLabel hides the no button. A _textSize of -1 keeps the default size, kept as the
	/// text's scale; _offsetY is the text's height from the frame's centre.
	/// </summary>
	private void Open(string _text, GameObject _yesTarget, string _yesMethod, GameObject _noTarget, string _noMethod,
		string _yesLabel, string _noLabel, float _textSize, float _offsetY, float _width, float _height)
	{
		mYesTarget = _yesTarget;
		mYesMethod = _yesMethod;
		mNoTarget = _noTarget;
		mNoMethod = _noMethod;
		mText.text = _text;
		mText.transform.SetLocalScaleX(_textSize < 0f ? mDefaultTextSize : _textSize);
		mText.transform.SetLocalScaleY(_textSize < 0f ? mDefaultTextSize : _textSize);
		mText.transform.SetLocalPositionY(_offsetY);
		mFrame.DimensionsX = _width;
		mFrame.DimensionsY = _height;
		mYesLabel.text = _yesLabel;
		mNoLabel.text = _noLabel;
		mNoButton.SetActive(_noLabel != null);
		mDialogRoot.SetActive(true);
	}
	public void ClickYes()
	{
		Close(mYesTarget, mYesMethod);
	}
	public void ClickNo()
	{
		Close(mNoTarget, mNoMethod);
	}
	private void Close(GameObject _target, string _method)
	{
		DirectDialogClose();
		if(_method != null)
		{
			_target.SendMessage(_method);
		}
	}
	public bool IsOpenDialog()
	{
		return mDialogRoot.activeSelf;
	}
	/// <summary>
	/// Closes without sending anything.
	/// </summary>
	public void DirectDialogClose()
	{
		mDialogRoot.SetActive(false);
	}
}

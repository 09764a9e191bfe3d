using UnityEngine;

/// <summary>
/// A stage piece. Its root is the centre of its footprint and its content is laid out around it; a
/// grid position handed to it is its top-left cell, which stays put while it turns or lengthens.
/// </summary>
public class StageEdit_Obj : MonoBehaviour
{
	[SerializeField,Header("サイズ(マス)")]private Vector2 mSize;
	[SerializeField,Header("プレイ用オブジェクト")]private GameObject[] mObj;
	[SerializeField,Header("重なりフレーム")]private GameObject mOverlapFrame;
	[SerializeField,Header("スプライト")]private tk2dSprite[] mSprite;

	private int mNo;
	private int mColorNo;
	private int mRotNo;
	private int mExpandNum;

	/// <summary>
	/// Called right after the piece is made at its top-left cell: moves the root to the footprint's centre.
	/// </summary>
	public void Init(int _no,int _colorNo,int _stageVersion)
	{
		mNo = _no;
		ColorUpdate(_colorNo,true);
		transform.position += GetCenterOffset();
	}
	public void ShowOverlapFrame(bool _flg)
	{
		mOverlapFrame.SetActive(_flg);
	}
	/// <summary>
	/// Turns _rotNum quarter turns, clockwise (counter-clockwise when _reverse).
	/// </summary>
	public void ObjRotation(int _rotNum,bool _sePlay,StageEdit_ObjManager _objManager,bool _reverse)
	{
		transform.position -= GetCenterOffset();
		transform.Rotate(0.0f,0.0f,(_reverse ? 90.0f : -90.0f)*_rotNum);
		mRotNo = (mRotNo+(_reverse ? 3 : 1)*_rotNum)%4;
		transform.position += GetCenterOffset();
		if(_sePlay)
		{
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
		if(_objManager != null)
		{
			_objManager.SetRotNo(mNo,mRotNo);
		}
	}
	/// <summary>
	/// One cell longer (or shorter, never below its base size) along its own y.
	/// </summary>
	public void ObjExpand(bool _sePlay,bool _expand)
	{
		if(!_expand && mExpandNum == 0)
		{
			return;
		}
		transform.position -= GetCenterOffset();
		mExpandNum += _expand ? 1 : -1;
		transform.SetLocalScaleY((mSize.y+mExpandNum)/mSize.y);
		transform.position += GetCenterOffset();
		if(_sePlay)
		{
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}
	/// <summary>
	/// Footprint in cells with its lengthening; x and y swapped after an odd number of turns when _rotFlg.
	/// </summary>
	public Vector2 GetSize(bool _rotFlg)
	{
		if(_rotFlg && mRotNo%2 == 1)
		{
			return new Vector2(mSize.y+mExpandNum,mSize.x);
		}
		return new Vector2(mSize.x,mSize.y+mExpandNum);
	}
	public GameObject[] GetObj()
	{
		return mObj;
	}
	public void ObjActive()
	{
		for(int ii = 0;ii < mObj.Length;ii++)
		{
			mObj[ii].SetActive(true);
		}
	}
	public int GetColorNo()
	{
		return mColorNo;
	}
	public void ColorUpdate(int _colorNo,bool _saveFlg)
	{
		for(int ii = 0;ii < mSprite.Length;ii++)
		{
			mSprite[ii].color = StageEditDataManager.OBJ_COLOR[_colorNo];
		}
		if(_saveFlg)
		{
			mColorNo = _colorNo;
		}
	}
	/// <summary>
	/// Shrinks the piece so its longer side fits one cell (palette previews).
	/// </summary>
	public void NormalizeSize()
	{
		transform.localScale /= mSize.x > mSize.y ? mSize.x : mSize.y;
	}
	/// <summary>
	/// From the top-left cell to the centre of the turned footprint, in world units.
	/// </summary>
	private Vector3 GetCenterOffset()
	{
		Vector2 size = GetSize(true);
		return new Vector3(StageEdit_Stage.GRID_SIZE.x*(size.x-1)*0.5f,-StageEdit_Stage.GRID_SIZE.y*(size.y-1)*0.5f,0.0f);
	}
}

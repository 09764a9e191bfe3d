using UnityEngine;

/// <summary>
/// The stage editor's grid. A piece dragged out of the palette is made here and follows the touch from
/// cell to cell, framed by the select frame, until the touch is released.
/// </summary>
public class StageEdit_Stage : MonoBehaviour
{
	public static readonly Vector2 GRID_SIZE = new Vector2(64.0f,64.0f);
	public const int GRID_HORIZONTAL_NUM = 9;
	public const int GRID_VERTICAL_NUM = 12;

	[SerializeField,Header("生成オブジェクトリスト")]private StageEdit_ObjList mStageObjList = null;
	[SerializeField,Header("ステージ生成位置アンカー")]private GameObject mCreatePos = null;
	[SerializeField,Header("選択フレーム")]private StageEdit_SelectFrame mSelectFrame = null;

	private StageEdit_ObjManager mObjManager;
	private int mSelectNo;
	private bool mDeleteMode;
	private StageEdit_Obj mSlideObj;
	private Vector3 mSlidePos;

	public StageEdit_Obj[] GetStageObjPref()
	{
		return mStageObjList.GetEditStageObjList();
	}
	public void SetObjManager(StageEdit_ObjManager _objManager)
	{
		mObjManager = _objManager;
	}
	public void ButtonSelect(int _no)
	{
		mSelectNo = _no;
	}
	public bool IsDeleteMode()
	{
		return mDeleteMode;
	}
	public void ClickDeleteMode()
	{
		mDeleteMode = !mDeleteMode;
	}
	/// <summary>
	/// Makes a piece of the selected number at cell (0, 0), turned as the palette remembers, and starts
	/// moving it with the touch.
	/// </summary>
	public void ObjSlide()
	{
		mSlidePos = mCreatePos.transform.position;
		mSlideObj = Instantiate(GetStageObjPref()[mSelectNo],mSlidePos,Quaternion.identity);
		mSlideObj.transform.parent = mCreatePos.transform;
		mSlideObj.Init(mSelectNo,0,0);
		for(int ii = 0;ii < mObjManager.GetRotNo(mSelectNo);ii++)
		{
			mSlideObj.ObjRotation(1,false,null,false);
		}
		mSelectFrame.SetFrameSize((int)mSlideObj.GetSize(true).x,(int)mSlideObj.GetSize(true).y);
		mSelectFrame.gameObject.SetActive(true);
		ObjMove();
	}
	private void Update()
	{
		if(mSlideObj != null)
		{
			ObjMove();
			if(SingletonCustom<TouchManager>.Instance.CheckTouchUp())
			{
				mSlideObj = null;
			}
		}
	}
	/// <summary>
	/// Puts the piece's top-left cell on the cell nearest the touch, keeping the whole piece in the grid.
	/// </summary>
	private void ObjMove()
	{
		Vector3 pos = SingletonCustom<TouchManager>.Instance.GetTouchPos();
		Vector2 size = mSlideObj.GetSize(true);
		pos -= mCreatePos.transform.position;
		pos = mCreatePos.transform.position + new Vector3(
			GRID_SIZE.x*Mathf.RoundToInt(Mathf.Clamp(pos.x/GRID_SIZE.x,0,GRID_HORIZONTAL_NUM-size.x)),
			-GRID_SIZE.y*Mathf.RoundToInt(Mathf.Clamp(-pos.y/GRID_SIZE.y,0,GRID_VERTICAL_NUM-size.y)),0.0f);
		mSlideObj.transform.position += pos-mSlidePos;
		mSlidePos = pos;

		CalcManager.mCalcVector3 = mSlideObj.transform.position;
		CalcManager.mCalcVector3.z = mSelectFrame.transform.position.z;
		mSelectFrame.transform.position = CalcManager.mCalcVector3;
	}
}

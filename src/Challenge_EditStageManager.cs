/*
 * Builds a playable stage from a serialized edit-stage string and releases its ball. SetStageData
 * parses the string into a static EditStageData and tints the background, and it must run before
 * CreateEditStage or CreateShareStage, which both read that shared data. CreateEditStage places
 * every object under the stage, counts the weight-bearing ones to enlarge the weight colliders,
 * gives the stage body to the box manager and starts the ball. CreateShareStage builds a second
 * copy from the edit-list prefabs under its own anchor on the first call only. ShowShareEditStage
 * switches between that copy and the playable stage.
 */
using UnityEngine;
public class Challenge_EditStageManager : SingletonCustom<Challenge_EditStageManager>
{
	[SerializeField]private Challenge_BoxManager m_BoxManager;
	private Challenge_Ball mBall;

	[Header("グリッドサイズ")][SerializeField]private Vector2 GRID_SIZE;
	[SerializeField,Header("ステージ生成位置アンカー")]private GameObject mCreatePos;
	[SerializeField,Header("ステージ生成アンカー")]private GameObject mCreateAnchor;
	[SerializeField,Header("背景")]private tk2dSpriteController mBackGroud;
	[SerializeField,Header("生成オブジェクトリスト")]private StageEdit_ObjList mStageObjPref;
	[SerializeField,Header("ステージ")]private EditObj_Stage mStage;
	[Header("重り")][SerializeField]private BoxCollider2D[] mWeightCollider;
	private StageEdit_Obj mStageObjTemp;
	/// <summary>
	/// Static, so every instance shares it, and it keeps the last parsed stage until SetStageData
	/// gets a non-empty string.
	/// </summary>
	private static StageEditDataManager.EditStageData mEditStageData;
	private float STAGE_SCALING = 1.0f;
	private float STAGE_WEIGHT_ADJUSTMENT = 1.0f;

	[Header("投稿用ステージ生成アンカー")][SerializeField]private GameObject mShareStageCreateAnchor;
	private bool mShareStageCreateFlg;

	public void SetStageData(string _stageData)
	{
		// An empty string leaves both the earlier parsed data and the background as they were.
		if(_stageData != string.Empty)
		{
			mEditStageData = StageEditDataManager.ConvertEditStageData(_stageData);
			mBackGroud.ColorA = 1.0f;
			// backColor indexes BACK_COLOR directly, so it has to fall within that array's range.
			mBackGroud.SpriteColor = StageEditDataManager.BACK_COLOR[mEditStageData.backColor];
		}
	}
	public void InvisibleBackGround()
	{
		mBackGroud.gameObject.SetActive(false);
	}
	/// <summary>
	/// Counts objects built by ObjCreate whose number is not in the excluded set. It is never reset
	/// here, so a second CreateEditStage call keeps adding to it.
	/// </summary>
	private int mWeightCalcCnt;
	public void CreateEditStage()
	{
		if(mEditStageData.objData != null)
		{
			for(int ii = 0;ii < mEditStageData.objData.Length;ii++)
			{
				ObjCreate(mEditStageData.objData[ii].h,mEditStageData.objData[ii].v,
					mEditStageData.objData[ii].objNo,mEditStageData.objData[ii].scaling,
					mEditStageData.objData[ii].rot,mEditStageData.backColor,
					mEditStageData.stageVersion);
			}
			// Each weight collider grows by half its size per grid cell not counted: size becomes
			// size*(1+0.5*(cells-counted)). For example, with 100 cells and 40 counted objects, a
			// 1x1 collider becomes 31x31. If more objects are counted than there are cells, the
			// factor turns negative.
			for(int ii = 0;ii < mWeightCollider.Length;ii++)
			{
				mWeightCollider[ii].size += mWeightCollider[ii].size*
					(StageEdit_Stage.GRID_HORIZONTAL_NUM*StageEdit_Stage.GRID_VERTICAL_NUM-mWeightCalcCnt)*
					0.5f;
			}

		}
		mCreatePos.transform.SetLocalScaleX(STAGE_SCALING) ;
		mCreatePos.transform.SetLocalScaleY(STAGE_SCALING) ;
		// Runs after every object has been parented under mStage, so the box manager gets the
		// stage body with its children already in place.
		m_BoxManager.SetStage(mStage.rigidbody2D);

		// StartBall does nothing when no object number 0 was created.
		StartBall();
	}
	public void ObjCreate(int _h,int _v,int _no,int _scaling,int _rot,int _colorNo,int _stageVersion)
	{
		// The number indexes the prefab list, so values below 20 must be non-negative and within
		// that list.
		if(_no < 20)//ゴールは生成せず
		{
			mStageObjTemp = Instantiate(mStageObjPref.GetStageObjList()[_no],GetGridPos(_h,_v),Quaternion.identity);
			mStageObjTemp.Init(_no,_colorNo,_stageVersion);

			mStageObjTemp.transform.parent = mStage.transform;
			mStageObjTemp.ShowOverlapFrame(false);
			// _rot and _scaling are repeat counts of single steps, so zero or a negative value
			// applies none.
			for(int ii = 0;ii < _rot;ii++)
			{
				mStageObjTemp.ObjRotation(1,false,null,false);
			}
			for(int ii = 0;ii < _scaling;ii++)
			{
				mStageObjTemp.ObjExpand(false,true);
			}
		
			// Object 0 carries the ball. The Challenge_Ball on its first sub-object is kept and
			// moved to local z -50. If there are several number-0 objects, the last one wins.
			if(_no == 0)
			{
				mBall = mStageObjTemp.GetObj()[0].GetComponent<Challenge_Ball>();
				mBall.transform.SetLocalPositionZ(-50.0f);
			}
			// Numbers 5, 7, 11, 16 and 17 are left out of the weight count.
			switch(_no)
			{
			case 7:
			case 11:
			case 5:
			case 16:
			case 17:
				break;
			default:
				mWeightCalcCnt++;
				break;
			}
			mStageObjTemp.ObjActive();

		}
	}

	private Vector3 GetGridPos(int _h,int _v)
	{
		// Writes into the shared CalcManager scratch vector but returns a Vector3 copy. Each
		// column steps right by GRID_SIZE.x and each row steps down by GRID_SIZE.y: with the
		// anchor at (0,0) and a 1x1 grid, h=2, v=3 gives (2,-3).
		CalcManager.mCalcVector3 = mCreatePos.transform.position;
		CalcManager.mCalcVector3.x += StageEdit_Stage.GRID_SIZE.x*_h ;
		CalcManager.mCalcVector3.y -= StageEdit_Stage.GRID_SIZE.y*_v ;
		return CalcManager.mCalcVector3;
	}
	public void StartBall()
	{
		if(mBall != null)
		{
			// Reparents the ball from the stage to this manager and switches it to dynamic
			// physics.
			mBall.transform.parent = transform;
			mBall.gameObject.SetActive(true);
			mBall.rigidbody2D.isKinematic = false;
		}
	}
	public Challenge_Ball GetBall()
	{
		return mBall;
	}


	public void CreateShareStage()
	{
		mCreateAnchor.gameObject.SetActive(false);
		mBall.gameObject.SetActive(false);
		// Only the first call builds objects; later calls just reactivate the share anchor.
		if(!mShareStageCreateFlg)
		{
			if(mEditStageData.objData != null)
			{
				for(int ii = 0;ii < mEditStageData.objData.Length;ii++)
				{
					ObjCreateShareStage(mEditStageData.objData[ii].h,mEditStageData.objData[ii].v,
						mEditStageData.objData[ii].objNo,mEditStageData.objData[ii].scaling,
						mEditStageData.objData[ii].rot,mEditStageData.backColor,
						mEditStageData.stageVersion);
				}
			}
			mCreatePos.transform.SetLocalScaleX(STAGE_SCALING) ;
			mCreatePos.transform.SetLocalScaleY(STAGE_SCALING) ;
			mShareStageCreateFlg = true;
		}
		else{
			mShareStageCreateAnchor.SetActive(true);
		}

	}
	public void ObjCreateShareStage(int _h,int _v,int _no,int _scaling,int _rot,int _colorNo,int _stageVersion)
	{
		if(_no < 20)//ゴールは生成せず
		{
			// Uses the edit-list prefabs and skips both the ball lookup and the weight count.
			mStageObjTemp = Instantiate(mStageObjPref.GetEditStageObjList()[_no],GetGridPos(_h,_v),Quaternion.identity);
			mStageObjTemp.Init(_no,_colorNo,_stageVersion);

			mStageObjTemp.transform.parent = mShareStageCreateAnchor.transform;
			mStageObjTemp.ShowOverlapFrame(false);
			for(int ii = 0;ii < _rot;ii++)
			{
				mStageObjTemp.ObjRotation(1,false,null,false);
			}
			for(int ii = 0;ii < _scaling;ii++)
			{
				mStageObjTemp.ObjExpand(false,true);
			}
			mStageObjTemp.ObjActive();

		}
	}
	public void ShowShareEditStage(bool _flg)
	{
		// true shows the share copy and hides the playable stage and ball; false does the reverse.
		mShareStageCreateAnchor.SetActive(_flg);
		mCreateAnchor.gameObject.SetActive(!_flg);
		mBall.gameObject.SetActive(!_flg);
	}

}

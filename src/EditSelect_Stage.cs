/*
 * Shows one slot of the edit-stage selection page: its name input, upload statistics, lock state
 * and a scaled preview of the saved stage. The scene calls SetStageNo, SetSendTarget and
 * SetStageObjPref, then SetData, then CreateEditStage. SetData reads the unlock state for mStageNo
 * and sets mEditStageUnlockFlg, which CreateEditStage uses. It also sets mInitFlg, which switches
 * on name syncing in Update. Clicking a locked slot offers to spend points or watch a video ad.
 * Clicking an unlocked slot forwards its number to the send target.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EditSelect_Stage : MonoBehaviour 
{
	[SerializeField,Header("ステージ名")]private TextMesh mStageName;
	[SerializeField,Header("ステージ名(インプット)")]private Text mStageNameInput;
	[SerializeField,Header("ステージ名(インプット)")]private InputField mInputField;
	[SerializeField,Header("プレイ回数")]private TextMesh mPlayNum;
	[SerializeField,Header("クリア回数")]private TextMesh mClearNum;
	[SerializeField,Header("クリア率")]private TextMesh mClearRate;
	[SerializeField,Header("ハート数")]private TextMesh mRecommend;
	[SerializeField,Header("星")]private GameObject mStar;

	[SerializeField,Header("ステージ生成アンカー")]private EditObj_Stage mCreateAnchor;
	private StageEdit_ObjList mStageObjPref;
	private StageEdit_Obj mStageObjTemp;
	/// <summary>
	/// Static and shared by every slot, so each CreateEditStage call overwrites the data the
	/// previous slot parsed.
	/// </summary>
	private static StageEditDataManager.EditStageData mEditStageData;
	private bool mInitFlg;
	private bool mEditStageUnlockFlg;

	[SerializeField,Header("背景")]private tk2dSpriteController mBackGroud;
	[SerializeField,Header("作成文字")]private GameObject mCreateText;
	[Header("開放エフェクト")][SerializeField]private ParticleSystem mUnlockEffect;
	[Header("開放アンカー")][SerializeField]private EditSelect_Lock mUnlockAnchor;
	[SerializeField,Header("文字")]private TextMesh[] mText;
	/// <summary>
	/// Display caps: higher counts are shown as these values.
	/// </summary>
	private int MAX_NUM = 999999;
	private int MAX_NUM_HEART = 9999;
	private float STAGE_SCALING = 0.528f;


	private int mStageNo;
	public void SetStageObjPref(StageEdit_ObjList _list)
	{
		mStageObjPref = _list;
	}
	private void Update()
	{
		if(mInitFlg)
		{
			// The TextMesh mirrors the input text, so any difference means the user edited the
			// name. The name is then backed up, marked as no longer matching the upload, and its
			// statistics are greyed.
			if(mStageName.text != mStageNameInput.text)
			{
				StageEditDataManager.SetEditStageNameBackUp(mStageNo,mStageNameInput.text);
				StageEditDataManager.SetSameUploadStage(mStageNo,false);
				// Puts the caret after the name after each edit, so typing goes on at its end.
				mInputField.caretPosition = mInputField.text.Length;
				DontUpload();
			}
			mStageName.text = mStageNameInput.text;

			// Checked every frame, so the lock keeps its cannot-unlock state whenever points are
			// below the requirement.
			if(GameSaveData.GetGamePoint() < StageEditDataManager.STAGE_UNLOCK_NEED_POINT)
			{
				mUnlockAnchor.DontUnlock();
			}
		}
	}


	public void CreateEditStage(string _stageData)
	{
		if(_stageData != string.Empty)
		{
			mEditStageData = StageEditDataManager.ConvertEditStageData(_stageData);
			if(mEditStageData.objData != null)
			{
				for(int ii = 0;ii < mEditStageData.objData.Length;ii++)
				{
					ObjCreate(mEditStageData.objData[ii].h,mEditStageData.objData[ii].v,
						mEditStageData.objData[ii].objNo,mEditStageData.objData[ii].scaling,
						mEditStageData.objData[ii].rot,mEditStageData.backColor,
						mEditStageData.stageVersion);
				}
			}
			// The create prompt shows only for an unlocked slot whose saved stage has no objects.
			mCreateText.SetActive(mEditStageUnlockFlg && (mEditStageData.objData == null));
			mBackGroud.SpriteColor = StageEditDataManager.BACK_COLOR[mEditStageData.backColor];
			// Objects are placed at full grid spacing first. Scaling the anchor afterward shrinks
			// the whole preview toward the anchor's origin to 0.528 of its size.
			mCreateAnchor.transform.SetLocalScaleX(STAGE_SCALING) ;
			mCreateAnchor.transform.SetLocalScaleY(STAGE_SCALING) ;
		}
	}
	public void ObjCreate(int _h,int _v,int _no,int _scaling,int _rot,int _colorNo,int _stageVersion)
	{
		// Unlike the playable build, no ObjActive call, ball lookup or weight count happens here.
		if(_no < 20)//ゴールは生成せず
		{
			mStageObjTemp = Instantiate(mStageObjPref.GetEditStageObjList()[_no],GetGridPos(_h,_v),Quaternion.identity);
			mStageObjTemp.Init(_no,_colorNo,_stageVersion);

			mStageObjTemp.transform.parent = mCreateAnchor.transform;
			mStageObjTemp.ShowOverlapFrame(false);
			for(int ii = 0;ii < _rot;ii++)
			{
				mStageObjTemp.ObjRotation(1,false,null,false);
			}
			for(int ii = 0;ii < _scaling;ii++)
			{
				mStageObjTemp.ObjExpand(false,true);
			}

		}
	}

	private Vector3 GetGridPos(int _h,int _v)
	{
		CalcManager.mCalcVector3 = mCreateAnchor.transform.position;
		CalcManager.mCalcVector3.x += StageEdit_Stage.GRID_SIZE.x*_h ;
		CalcManager.mCalcVector3.y -= StageEdit_Stage.GRID_SIZE.y*_v ;
		return CalcManager.mCalcVector3;
	}
	public void SetStageNo(int _no)
	{
		mStageNo = _no;
	}
	private GameObject mSendTarget;
	public void SetSendTarget(GameObject _target)
	{
		mSendTarget = _target;
	}

	public void SetData(string _name,int _playNum,int _clearNum,int _recommend,bool _star)
	{
		// A slot whose current stage is not the uploaded one shows zero for every statistic.
		if(!_star)
		{
			_playNum = 0;
			_clearNum = 0;
			_recommend = 0;
		}
		if(_playNum >= MAX_NUM)
		{
			mPlayNum.text = MAX_NUM+TextData.GetGameText(TextData.GAME_TEXT_TYPE.COUNT);
		}
		else{
			mPlayNum.text = _playNum+TextData.GetGameText(TextData.GAME_TEXT_TYPE.COUNT);
		}

		if(_clearNum >= MAX_NUM)
		{
			mClearNum.text = MAX_NUM+TextData.GetGameText(TextData.GAME_TEXT_TYPE.COUNT);
		}
		else{
			mClearNum.text = _clearNum+TextData.GetGameText(TextData.GAME_TEXT_TYPE.COUNT);
		}

		// Example: 3 clears out of 8 plays gives "37.50％". The zero case avoids dividing by zero.
		if(_clearNum == 0 || _playNum == 0)
		{
			mClearRate.text = "0％";
		}
		else{
			mClearRate.text = ((float)_clearNum/_playNum*100.0f).ToString("F2")+"％";
		}
	
		if(_recommend >= MAX_NUM_HEART)
		{
			mRecommend.text = MAX_NUM_HEART.ToString();
		}
		else{
			mRecommend.text = _recommend.ToString();
		}

		// All three are set equal before mInitFlg turns on, so Update does not treat the loaded
		// name as an edit.
		mInputField.text =  mStageName.text = mStageNameInput.text = _name;
		mInputField.caretPosition = 0;
		mInitFlg = true;
		mStar.SetActive(_star);
		mUnlockAnchor.gameObject.SetActive(!StageEditDataManager.IsUnlockEditStage(mStageNo));
		// The unlock flag comes from the lock anchor's active state set on the line above.
		mEditStageUnlockFlg = !mUnlockAnchor.gameObject.activeSelf;
		mCreateText.SetActive(!mUnlockAnchor.gameObject.activeSelf);
		if(!mStar.activeSelf)
		{
			for(int ii = 0;ii < mText.Length;ii++)
			{
				// Multiplying by gray darkens each text, and it compounds if applied again.
				mText[ii].color *= Color.gray;
			}
		}

		if(GameSaveData.GetGamePoint() < StageEditDataManager.STAGE_UNLOCK_NEED_POINT)
		{
			mUnlockAnchor.DontUnlock();
		}
	}
	public void ClickFrame()
	{
		// Locked slot: with enough points, a confirm dialog calls UnlockFrame by name on this
		// object. Otherwise a video-ad offer appears if an ad can play, or else just a shortage
		// notice.
		if(!mEditStageUnlockFlg)
		{
			if(GameSaveData.GetGamePoint() >= StageEditDataManager.STAGE_UNLOCK_NEED_POINT)
			{
				SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(
					TextData.GetDialogText(TextData.DIALOG_TEXT_TYPE.CHECK_UNLOCK_FRAME),
					gameObject,"UnlockFrame","yes","no");
			}
			else{
				if(AdManager.Instance.IsCanPlayVideoAd(true))
				{
					SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(
						TextData.GetDialogText(TextData.DIALOG_TEXT_TYPE.POINT_SHORTAGE)+System.Environment.NewLine+
						TextData.GetDialogText(TextData.DIALOG_TEXT_TYPE.CHECK_PLAY_VIDEOAD),
						gameObject,"PlayVideoAd",
						"yes","no",-1f,0f,650f,500f);
				}
				else{
				SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(
					TextData.GetDialogText(TextData.DIALOG_TEXT_TYPE.POINT_SHORTAGE),-1f,0f,
						!Define.IsEnglishLanguage()?600f:625f);
				}
			}
		}
		else{
			// Delivered by name with the stage number; Scene_EditSelect.ClickFrame(int) receives
			// it.
			mSendTarget.SendMessage("ClickFrame",mStageNo);
		}
	}
	private void PlayVideoAd()
	{
		AdManager.Instance.PlayVideoAd(VideoAdComplete);
	}
	private void VideoAdComplete()
	{
		SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(
			TextData.GetDialogText(TextData.DIALOG_TEXT_TYPE.GET_100P));
	}
	private void UnlockFrame()
	{
		// Points are deducted and the unlock saved at once. The flag is set right away, while the
		// lock graphic hides only after the 0.5 s effect delay.
		GameSaveData.ReduceGamePoint(StageEditDataManager.STAGE_UNLOCK_NEED_POINT);
		StageEditDataManager.UnlockEditStage(mStageNo,true);
		StartCoroutine(_StageUnlockDirection());
		mEditStageUnlockFlg = true;
	}
	private IEnumerator _StageUnlockDirection()
	{
		mUnlockEffect.Play();
		yield return new WaitForSeconds(0.5f);
		mUnlockAnchor.gameObject.SetActive(false);
		mCreateText.SetActive(!mUnlockAnchor.gameObject.activeSelf);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.RELEASE_BALL);
	}
	public string GetStageName()
	{
		return mStageName.text;
	}
	private void DontUpload()
	{
		// Acts only while the star is shown and then hides it, so the statistics are reset and
		// greyed just once.
		if(mStar.activeSelf)
		{
			mPlayNum.text = "0"+TextData.GetGameText(TextData.GAME_TEXT_TYPE.COUNT);
			mClearNum.text = "0"+TextData.GetGameText(TextData.GAME_TEXT_TYPE.COUNT);
			mClearRate.text = "0％";
			mRecommend.text = "0";
			mStar.SetActive(false);
			for(int ii = 0;ii < mText.Length;ii++)
			{
				mText[ii].color *= Color.gray;
			}
		}
	}
}

/*
 * Drives the edit-stage selection scene, which shows one page of slots. On start it handles ads,
 * music and the first-visit help, reads the saved page number, and fills each slot with its stage
 * number, saved name, server statistics and saved stage data. Coming from another scene, it first
 * fetches the player's stage list from the network. Reloading this scene for a page change reuses
 * the list NiftyNetwork already holds. A network failure leads to a retry dialog chain. Slot
 * clicks, back and page buttons change scene unless a fade or network access is running.
 */
using UnityEngine;
using System.Collections;

public class Scene_EditSelect : MonoBehaviour 
{
	[Header("ステージボタン")]
	[SerializeField]private EditSelect_Stage[] mStage;

	[SerializeField,Header("生成オブジェクトリスト")]private StageEdit_ObjList mStageObjPref;

	private string mStageDataTemp;
	private int mPageNo;

	[Header("前へボタン")][SerializeField]private GameObject mPrevButton;
	[Header("次へボタン")][SerializeField]private GameObject mNextButton;
	[Header("次へボタン")][SerializeField]private TextMesh mPageText;
	private int PAGE_BLOCK_NUM = 4;


	private void OnEnable()
	{
	}
	private void Start()
	{

		if(!SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SCENE_TYPE.EDIT_SELECT))
		{
			AdManager.Instance.ShowInterstitial(AdManager.MOVIE_AD_TYPE.LOAD);
			Debug.Log("AD");
		}
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM,true);
		// Coming back from the challenge scene, the BGM is switched back to the menu track.
		if(SingletonCustom<SceneManager>.Instance.CheckPrevScene(SceneManager.SCENE_TYPE.CHALLENGE))
		{
			SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
			SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MENU,true);

		}
		// The help opens on the first visit only, since the opened flag is saved right after.
		if(!StageEditDataManager.IsOpenStageEdit())
		{
			SingletonCustom<Scene_EditHelp>.Instance.OpenHelp(Scene_EditHelp.HELP_TYPE.STAGE_EDIT_ONLY);
			StageEditDataManager.OpenStageEdit(true);
		}
		mPageNo = StageEditDataManager.GetEditPageNo();
		// Shown 1-based: page 0 reads "1/N" where N is the page count.
		mPageText.text = (mPageNo+1)+"/"+StageEditDataManager.EDIT_STAGE_PAGE_NUM;

		// A page change reloads this same scene, so the network fetch is skipped and the held list
		// is used.
		if(!SingletonCustom<SceneManager>.Instance.CheckPrevScene(SceneManager.SCENE_TYPE.EDIT_SELECT))
		{
			GetMyStageData();
		}
		else{
			for(int ii = 0;ii < mStage.Length;ii++)
			{
				// Slot ii on page p gets stage p*4+ii, so page 2, slot 1 is stage 9. SetStageNo
				// must come before SetData, and SetStageObjPref before CreateEditStage.
				mStage[ii].SetStageNo(mPageNo*PAGE_BLOCK_NUM+ii);
				mStage[ii].SetSendTarget(gameObject);
				mStage[ii].SetStageObjPref(mStageObjPref);
				mStage[ii].SetData(StageEditDataManager.GetEditStageNameBackUp(mPageNo*PAGE_BLOCK_NUM+ii),
					(int)SingletonCustom<NiftyNetwork>.Instance.myStageData.stageList[mPageNo*PAGE_BLOCK_NUM+ii].playNum,
					(int)SingletonCustom<NiftyNetwork>.Instance.myStageData.stageList[mPageNo*PAGE_BLOCK_NUM+ii].clearNum,
					SingletonCustom<NiftyNetwork>.Instance.myStageData.stageList[mPageNo*PAGE_BLOCK_NUM+ii].recommend,
					StageEditDataManager.IsSameUploadStage(mPageNo*PAGE_BLOCK_NUM+ii));
				mStage[ii].CreateEditStage(StageEditDataManager.GetEditStageDataBackUp(mPageNo*PAGE_BLOCK_NUM+ii));
			}

		}
	}
	private void GetMyStageData()
	{
		SingletonCustom<NiftyNetwork>.Instance.CallGetMyStageData(true,CallbackGetStageData);
	}
	public void CallbackGetStageData(NiftyNetwork.MyStageData value)
	{        
		// On failure, the dialog routes yes to RestartConnect and no to CancelConnect, and the
		// slots stay unfilled.
		if (value.success) 
		{
			Debug.Log("ステージを取得しました");
		}
		else
		{
			Debug.Log("通信に失敗しました");

			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(
				TextData.GetDialogText(TextData.DIALOG_TEXT_TYPE.CONNECTION_TIME_OUT_RETRY),gameObject,"RestartConnect",gameObject,"CancelConnect","yes","no");
		    return;
		}

		for(int ii = 0;ii < mStage.Length;ii++)
		{
			mStage[ii].SetStageNo(mPageNo*PAGE_BLOCK_NUM+ii);
			mStage[ii].SetSendTarget(gameObject);
			mStage[ii].SetStageObjPref(mStageObjPref);
			mStage[ii].SetData(StageEditDataManager.GetEditStageNameBackUp(mPageNo*PAGE_BLOCK_NUM+ii),
				(int)value.stageList[mPageNo*PAGE_BLOCK_NUM+ii].playNum,
				(int)value.stageList[mPageNo*PAGE_BLOCK_NUM+ii].clearNum,
				value.stageList[mPageNo*PAGE_BLOCK_NUM+ii].recommend,
				StageEditDataManager.IsSameUploadStage(mPageNo*PAGE_BLOCK_NUM+ii));
			mStage[ii].CreateEditStage(StageEditDataManager.GetEditStageDataBackUp(mPageNo*PAGE_BLOCK_NUM+ii));
		}
			
	}

	private void RestartConnect()
	{
		StartCoroutine(_RestartConnect());
	}
	/// <summary>
	/// Waits for the dialog to close before sending the request again.
	/// </summary>
	private IEnumerator _RestartConnect()
	{
		while(SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog())yield return null;
		GetMyStageData();
	}
	private void CancelConnect()
	{
		StartCoroutine(_CancelConnect());
	}
	/// <summary>
	/// After the dialog closes, shows a return notice whose close calls ReturnTitle, which goes to
	/// the edit mode scene.
	/// </summary>
	private IEnumerator _CancelConnect()
	{
		while(SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog())yield return null;
		SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(
			TextData.GetDialogText(TextData.DIALOG_TEXT_TYPE.RETURN_SELECT),gameObject,"ReturnTitle");
	}
	private void ReturnTitle()
	{
		StartCoroutine(_ReturnTitle());
	}
	private IEnumerator _ReturnTitle()
	{
		while(SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog())yield return null;
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.EDIT_MODE,
			LoadingManager.FADE_TYPE.OUT);
	}

	public void ClickFrame(int _no)
	{
		// Ignored during a fade. The chosen stage number is saved for the stage edit scene to
		// read.
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg())return;
		StageEditDataManager.SetEditStageNo(_no);
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.STAGE_EDIT,
			LoadingManager.FADE_TYPE.OUT);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	public void ClickReturn()
	{
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg())return;
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.EDIT_MODE,
			LoadingManager.FADE_TYPE.OUT);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}
	private void SaveStageName()
	{
		for(int ii = 0; ii < mStage.Length; ii++)
		{
			// Slot ii is saved under stage number ii+p*4, matching the numbering Start assigns.
			StageEditDataManager.SetEditStageNameBackUp(ii+(mPageNo*PAGE_BLOCK_NUM),mStage[ii].GetStageName()) ;
		}
	}

	private void ClickPrev()
	{
		if(SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg()||SingletonCustom<SceneManager>.Instance.GetFadeFlg())return;
		// Wraps around: the previous page of page 0 is the last page, and ClickNext uses modulo to
		// return from the last page to page 0.
		StageEditDataManager.SetEditPageNo((mPageNo-1 >= 0)?mPageNo-1:StageEditDataManager.EDIT_STAGE_PAGE_NUM-1);
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.EDIT_SELECT);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}
	private void ClickNext()
	{
		if(SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg()||SingletonCustom<SceneManager>.Instance.GetFadeFlg())return;
		StageEditDataManager.SetEditPageNo((mPageNo+1)%StageEditDataManager.EDIT_STAGE_PAGE_NUM);
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.EDIT_SELECT);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}
	private void Update()
	{
		// Escape acts as the back button only when no network access, fade, help screen or dialog
		// is active.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg()&&!SingletonCustom<SceneManager>.Instance.GetFadeFlg()
				&&!SingletonCustom<Scene_EditHelp>.Instance.IsShow()
				&&!SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog())
			{
				ClickReturn();
			}
		}
	}
}

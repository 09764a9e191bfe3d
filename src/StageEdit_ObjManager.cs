/*
 * Runs the stage editor's palette of object buttons. At start, it puts a copy of the matching
 * stage prefab on each button and selects button 0 without a sound. Each frame, a press on a
 * button selects that button. Dragging off the selected button calls the stage's ObjSlide once.
 */
using UnityEngine;

public class StageEdit_ObjManager : MonoBehaviour {
	[Header("ステージ"), SerializeField] private StageEdit_Stage mStage = null;
	[Header("オブジェクトボタン"), SerializeField] private StageEdit_ObjButton[] mObjButton = null;
	[SerializeField, Header("選択フレーム")] private GameObject mSelectFrame = null;

	private int mSelectNo = 0;
	private bool mTouchFlg = false;
	private StageEdit_Obj mObjTemp = null;

	private int[] mRotNo = null;
	private int[] mScaleNo = null;

	private void Start() {
		ButtonSelect(0, true);

		for(int i = 0; i < mObjButton.Length; i++){
			// Button i shows stage prefab i, so the stage's prefab array needs at least one entry
			// per button.
			mObjTemp = Instantiate(mStage.GetStageObjPref()[i], mObjButton[i].transform.position + new Vector3(0, 0, 10), Quaternion.identity);
			if (Define.IsEnglishLanguage()) {
				mObjTemp.ColorUpdate(3, true);
			} else {
				mObjTemp.ColorUpdate(0, true);
			}
			mObjTemp.ShowOverlapFrame(false);
			mObjTemp.NormalizeSize();
			mObjTemp.transform.parent = mObjButton[i].transform;
		}

		// These arrays are null until this point and have one slot per button.
		mRotNo = new int[mObjButton.Length];
		mScaleNo = new int[mObjButton.Length];

		mStage.SetObjManager(this);
	}

	private void Update() {
		// This runs before the touch checks, so in delete mode a frame shown by ButtonSelect stays
		// visible until the next Update.
		mSelectFrame.SetActive(!mStage.IsDeleteMode());

		if (SingletonCustom<TouchManager>.Instance.CheckTouchDown()) {
			for(int i = 0; i < mObjButton.Length; i++) {
				if(SingletonCustom<TouchManager>.Instance.CheckHitObject(mObjButton[i].gameObject)) {
					ButtonSelect(i);
					mTouchFlg = true;
				}
			}
		}

		// Because mTouchFlg is cleared here and when the touch is released, ObjSlide runs at most
		// once per press.
		if(mTouchFlg && SingletonCustom<TouchManager>.Instance.CheckTouchMove() && !SingletonCustom<TouchManager>.Instance.CheckHitObject(mObjButton[mSelectNo].gameObject)) {
			mStage.ObjSlide();
			mTouchFlg = false;
		}

		if(SingletonCustom<TouchManager>.Instance.CheckTouchUp()) {
			mTouchFlg = false;
		}
	}

	private void ButtonSelect(int _no, bool _init = false) {
		mSelectFrame.SetActive(true);

		CalcManager.mCalcVector3 = mObjButton[_no].transform.position;
		// The frame keeps its own z value and takes only x and y from the button.
		CalcManager.mCalcVector3.z = mSelectFrame.transform.position.z;
		mSelectFrame.transform.position = CalcManager.mCalcVector3;

		mSelectNo = _no;

		mStage.ButtonSelect(mSelectNo);

		if (!_init) {
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
		}
	}

	public void SetRotNo(int _no, int _rotNo) {
		mRotNo[_no] = _rotNo;
	}

	public int GetRotNo(int _no) {
		return mRotNo[_no];
	}
}

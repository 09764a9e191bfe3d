using UnityEngine;

/// <summary>
/// The play scene: builds the stage chosen in the editor and holds whether it is cleared.
/// </summary>
public class Challenge_StageManager : MonoBehaviour
{
	private bool mGameClear;

	private void Start()
	{
		SingletonCustom<Challenge_EditStageManager>.Instance.SetStageData(
			StageEditDataManager.GetEditStageDataBackUp(StageEditDataManager.GetEditStageNo()));
		SingletonCustom<Challenge_EditStageManager>.Instance.CreateEditStage();
	}

	public void SetGameClear(bool _flg)
	{
		mGameClear = _flg;
	}

	public bool IsGameClear()
	{
		return mGameClear;
	}
}

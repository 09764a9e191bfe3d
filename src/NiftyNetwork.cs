using UnityEngine;
using System;

/// <summary>
/// The game server's client: fetches the records (play and clear counts, hearts) of this player's stages. Kept
/// across scenes, so a page turn reuses myStageData.
/// </summary>
public class NiftyNetwork : MonoBehaviour
{
	/// <summary>
	/// An answer: success, and one record per stage number.
	/// </summary>
	public class MyStageData
	{
		public bool success;
		public StageData[] stageList;
	}

	public class StageData
	{
		public long playNum;
		public long clearNum;
		public int recommend;
	}

	//4枠×ページ数
	private const int STAGE_NUM = StageEditDataManager.EDIT_STAGE_PAGE_NUM * 4;

	public MyStageData myStageData;
	private bool mAccessFlg;

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public bool GetAccessFlg()
	{
		return mAccessFlg;
	}

	/// <summary>
	/// Asks the server; until it answers GetAccessFlg() is true. Stages it holds no record of count zero; on an
	/// error success is false. (No loading display here: _showLoading is not used.)
	/// </summary>
	public void CallGetMyStageData(bool _showLoading, Action<MyStageData> _callback)
	{
		mAccessFlg = true;
		StageServer.GetMyStageRecords(_records =>
		{
			MyStageData data = new MyStageData { success = true, stageList = new StageData[STAGE_NUM] };
			for (int ii = 0; ii < STAGE_NUM; ii++)
			{
				StageServer.Record record;
				data.stageList[ii] = _records.TryGetValue(ii, out record)
					? new StageData { playNum = record.playNum, clearNum = record.clearNum, recommend = record.recommend }
					: new StageData();
			}
			Answer(data, _callback);
		}, _error =>
		{
			Debug.Log("通信エラー: " + _error);
			Answer(new MyStageData(), _callback);
		});
	}

	private void Answer(MyStageData _data, Action<MyStageData> _callback)
	{
		myStageData = _data;
		mAccessFlg = false;
		_callback(_data);
	}
}

using UnityEngine;

/// <summary>
/// The player's own stages kept on the device (PlayerPrefs, saved at once), by stage number: name, saved stage
/// text, upload mark and lock; plus the select screen's page, the stage the editor opens and the colour tables.
/// Saved stage text: "backColor,stageVersion" then ";h,v,objNo,scaling,rot" for each piece, e.g. "1,0;4,2,0,0,1".
/// </summary>
public static class StageEditDataManager
{
	public const int EDIT_STAGE_PAGE_NUM = 5;
	public const int STAGE_UNLOCK_NEED_POINT = 500;

	//色番号 0:無 1:緑 2:青 3:黄色 4:白
	public static readonly Color[] BACK_COLOR =
	{
		new Color(0.2f, 0.2f, 0.2f, 1.0f),
		new Color(0.1f, 0.35f, 0.15f, 1.0f),
		new Color(0.1f, 0.2f, 0.45f, 1.0f),
		new Color(0.45f, 0.4f, 0.1f, 1.0f),
		new Color(0.85f, 0.85f, 0.85f, 1.0f),
	};
	public static readonly Color[] OBJ_COLOR =
	{
		Color.white,
		new Color(0.2f, 0.8f, 0.3f, 1.0f),
		new Color(0.2f, 0.5f, 1.0f, 1.0f),
		new Color(1.0f, 0.9f, 0.2f, 1.0f),
		Color.white,
	};
	public static readonly Color[] EFFECT_COLOR = OBJ_COLOR;

	public struct ObjData
	{
		public int h, v, objNo, scaling, rot;
	}

	/// <summary>
	/// A saved stage; objData is null when it has no pieces.
	/// </summary>
	public struct EditStageData
	{
		public ObjData[] objData;
		public int backColor;
		public int stageVersion;
	}

	private const string PREF_STAGE_NAME = "EDIT_STAGE_NAME_";
	private const string PREF_STAGE_DATA = "EDIT_STAGE_DATA_";
	private const string PREF_SAME_UPLOAD = "EDIT_STAGE_SAME_UPLOAD_";
	private const string PREF_UNLOCK = "EDIT_STAGE_UNLOCK_";
	private const string PREF_OPEN_STAGE_EDIT = "EDIT_STAGE_OPEN";
	private const string PREF_PAGE_NO = "EDIT_STAGE_PAGE_NO";
	private const string PREF_STAGE_NO = "EDIT_STAGE_NO";

	public static EditStageData ConvertEditStageData(string _stageData)
	{
		string[] part = _stageData.Split(';');
		int[] head = System.Array.ConvertAll(part[0].Split(','), int.Parse);
		EditStageData data = new EditStageData { backColor = head[0], stageVersion = head[1] };
		if (part.Length > 1)
		{
			data.objData = new ObjData[part.Length - 1];
			for (int ii = 1; ii < part.Length; ii++)
			{
				int[] value = System.Array.ConvertAll(part[ii].Split(','), int.Parse);
				data.objData[ii - 1] = new ObjData { h = value[0], v = value[1], objNo = value[2], scaling = value[3], rot = value[4] };
			}
		}
		return data;
	}

	public static string GetEditStageNameBackUp(int _no)
	{
		return PlayerPrefs.GetString(PREF_STAGE_NAME + _no, string.Empty);
	}

	public static void SetEditStageNameBackUp(int _no, string _name)
	{
		PlayerPrefs.SetString(PREF_STAGE_NAME + _no, _name);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The saved stage text; empty when the stage was never saved.
	/// </summary>
	public static string GetEditStageDataBackUp(int _no)
	{
		return PlayerPrefs.GetString(PREF_STAGE_DATA + _no, string.Empty);
	}

	/// <summary>
	/// True while the stage is as it was uploaded (its server records belong to it).
	/// </summary>
	public static bool IsSameUploadStage(int _no)
	{
		return PlayerPrefs.GetInt(PREF_SAME_UPLOAD + _no, 0) == 1;
	}

	public static void SetSameUploadStage(int _no, bool _flg)
	{
		PlayerPrefs.SetInt(PREF_SAME_UPLOAD + _no, _flg ? 1 : 0);
		PlayerPrefs.Save();
	}

	public static bool IsUnlockEditStage(int _no)
	{
		// Stage 0 is unlocked from the start.
		return PlayerPrefs.GetInt(PREF_UNLOCK + _no, _no == 0 ? 1 : 0) == 1;
	}

	public static void UnlockEditStage(int _no, bool _flg)
	{
		PlayerPrefs.SetInt(PREF_UNLOCK + _no, _flg ? 1 : 0);
		PlayerPrefs.Save();
	}

	public static bool IsOpenStageEdit()
	{
		return PlayerPrefs.GetInt(PREF_OPEN_STAGE_EDIT, 0) == 1;
	}

	public static void OpenStageEdit(bool _flg)
	{
		PlayerPrefs.SetInt(PREF_OPEN_STAGE_EDIT, _flg ? 1 : 0);
		PlayerPrefs.Save();
	}

	public static int GetEditPageNo()
	{
		return PlayerPrefs.GetInt(PREF_PAGE_NO, 0);
	}

	public static void SetEditPageNo(int _no)
	{
		PlayerPrefs.SetInt(PREF_PAGE_NO, _no);
		PlayerPrefs.Save();
	}

	public static int GetEditStageNo()
	{
		return PlayerPrefs.GetInt(PREF_STAGE_NO, 0);
	}

	public static void SetEditStageNo(int _no)
	{
		PlayerPrefs.SetInt(PREF_STAGE_NO, _no);
		PlayerPrefs.Save();
	}
}

/// <summary>
/// The game's texts: one Japanese and one English table, chosen by Define.IsEnglishLanguage().
/// </summary>
public static class TextData
{
	public enum GAME_TEXT_TYPE
	{
		COUNT
	}
	public enum DIALOG_TEXT_TYPE
	{
		CHECK_UNLOCK_FRAME,
		POINT_SHORTAGE,
		CHECK_PLAY_VIDEOAD,
		GET_100P,
		CONNECTION_TIME_OUT_RETRY,
		RETURN_SELECT
	}
	private static readonly string[] GAME_TEXT_JP = { "回" };
	private static readonly string[] GAME_TEXT_EN = { " times" };
	private static readonly string[] DIALOG_TEXT_JP =
	{
		StageEditDataManager.STAGE_UNLOCK_NEED_POINT + "ポイントを使って\nこの枠を開放しますか？",
		"ポイントが足りません。",
		"動画を見て" + AdManager.POINT_VIDEO_AD + "ポイントもらいますか？",
		AdManager.POINT_VIDEO_AD + "ポイント獲得しました！",
		"通信に失敗しました。\nもう一度接続しますか？",
		"モード選択に戻ります。"
	};
	private static readonly string[] DIALOG_TEXT_EN =
	{
		"Use " + StageEditDataManager.STAGE_UNLOCK_NEED_POINT + " points\nto unlock this slot?",
		"Not enough points.",
		"Watch a video\nto get " + AdManager.POINT_VIDEO_AD + " points?",
		"You got " + AdManager.POINT_VIDEO_AD + " points!",
		"Connection failed.\nTry again?",
		"Back to the mode select."
	};

	public static string GetGameText(GAME_TEXT_TYPE _type)
	{
		// The language is checked on every call, so a language change takes effect at once without
		// rebuilding the tables. GAME_TEXT_TYPE.COUNT is 0 and gives the first entry, " times" in
		// English.
		return (Define.IsEnglishLanguage() ? GAME_TEXT_EN : GAME_TEXT_JP)[(int)_type];
	}
	public static string GetDialogText(DIALOG_TEXT_TYPE _type)
	{
		// DIALOG_TEXT_TYPE is used as the index, so both tables must keep the enum's order and its
		// six entries. The point numbers were joined into the texts once, when the static tables
		// were built.
		return (Define.IsEnglishLanguage() ? DIALOG_TEXT_EN : DIALOG_TEXT_JP)[(int)_type];
	}
}

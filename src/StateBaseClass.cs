/// <summary>
/// Pause flags, one per pause level.
/// </summary>
public static class StateBaseClass
{
	public enum PAUSE_LEVEL
	{
		GAME
	}
	private static bool[] mPauseFlg = new bool[System.Enum.GetValues(typeof(PAUSE_LEVEL)).Length];

	public static bool CheckPauseFlg(PAUSE_LEVEL _level)
	{
		return mPauseFlg[(int)_level];
	}
	public static void SetPauseFlg(PAUSE_LEVEL _level, bool _flg)
	{
		mPauseFlg[(int)_level] = _flg;
	}
}

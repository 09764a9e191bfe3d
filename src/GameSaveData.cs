using UnityEngine;

/// <summary>
/// The player's points, kept in PlayerPrefs and saved at once on every change.
/// </summary>
public static class GameSaveData
{
	private const string GAME_POINT_KEY = "GamePoint";

	public static int GetGamePoint()
	{
		return PlayerPrefs.GetInt(GAME_POINT_KEY, 0);
	}
	public static void AddGamePoint(int _point)
	{
		PlayerPrefs.SetInt(GAME_POINT_KEY, GetGamePoint() + _point);
		PlayerPrefs.Save();
	}
	public static void ReduceGamePoint(int _point)
	{
		AddGamePoint(-_point);
	}
}

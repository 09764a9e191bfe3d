/// <summary>
/// Scene fade kinds and the fade's length in seconds.
/// </summary>
public static class LoadingManager
{
	public enum FADE_TYPE
	{
		NONE,
		OUT
	}
	public const float FADE_TIME = 0.5f;
}

/// <summary>
/// Values shared by the play scene's pieces.
/// </summary>
public static class Challenge_Data
{
	public const string TAG_BALL = "Ball";
}

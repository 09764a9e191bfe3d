/// <summary>
/// Which way a MovePath starts along its points.
/// </summary>
public enum Direction
{
	Foward,
	Back
}

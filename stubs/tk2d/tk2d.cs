// Stand-in for the 2D Toolkit sprite plug-in (no rendering), written for this game's scripts: sprites that hold
// their sprite number, tint and size.
using UnityEngine;

/// <summary>A sprite: which image of its collection, and its tint.</summary>
public class tk2dSprite : MonoBehaviour
{
	public int spriteId;
	public Color color = Color.white;
}

/// <summary>A nine-sliced sprite stretched to its dimensions.</summary>
public class tk2dSlicedSprite : MonoBehaviour
{
	public Vector2 dimensions;
	public Color color = Color.white;
}

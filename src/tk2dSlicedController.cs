using UnityEngine;

/// <summary>
/// Sets the width and height of the tk2dSlicedSprite on the same object.
/// </summary>
public class tk2dSlicedController : MonoBehaviour
{
	public float DimensionsX
	{
		set
		{
			tk2dSlicedSprite sprite = GetComponent<tk2dSlicedSprite>();
			sprite.dimensions = new Vector2(value, sprite.dimensions.y);
		}
	}
	public float DimensionsY
	{
		set
		{
			tk2dSlicedSprite sprite = GetComponent<tk2dSlicedSprite>();
			sprite.dimensions = new Vector2(sprite.dimensions.x, value);
		}
	}
}

using UnityEngine;

/// <summary>
/// Sets the colour of the tk2dSprite on the same object.
/// </summary>
public class tk2dSpriteController : MonoBehaviour
{
	/// <summary>
	/// Sets only the alpha, keeping the colour.
	/// </summary>
	public float ColorA
	{
		set
		{
			tk2dSprite sprite = GetComponent<tk2dSprite>();
			Color color = sprite.color;
			color.a = value;
			sprite.color = color;
		}
	}
	public Color SpriteColor
	{
		set
		{
			GetComponent<tk2dSprite>().color = value;
		}
	}
}

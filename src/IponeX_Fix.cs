/*
 * On Awake, moves this transform to local y SetY, unless SetY is 0, and sets the sliced sprite's
 * height to 672 while keeping its width.
 */
using UnityEngine;

public class IponeX_Fix : MonoBehaviour
{

    /// <summary>
    /// セットするY座標
    /// </summary>
    [Header("Y")]
    [SerializeField]
    private float SetY;

    [SerializeField]
    [Header("")]
    private tk2dSlicedSprite mFixslicedSprite;

    private void Awake()
    {
		// 0 means unset, so a y of exactly 0 can never be applied here.
		if (SetY != 0) {
			transform.SetLocalPositionY (SetY);
		}
		if (mFixslicedSprite != null) {
			mFixslicedSprite.dimensions = new Vector2 (mFixslicedSprite.dimensions.x, 672);
		}
    }
}

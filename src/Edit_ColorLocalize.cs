/*
 * Picks the sprite's color by language each time it is enabled. English gets teal tones and other
 * languages get white and grey, with the branch chosen by whether the sprite's first recorded
 * color was white. These are the same values EditObj_Stage uses for walls and blocks.
 */
using UnityEngine;

/// <summary>
/// カラーを言語毎にかえる
/// </summary>
public class Edit_ColorLocalize : MonoBehaviour
{

    private tk2dSprite mSprite;

    private Color mDefColor;

    private void OnEnable()
    {
        // The color is captured only on the first enable, so later enables still branch on the
        // authored color, not on a tint set here.
        if (mSprite == null)
        {
            mSprite = this.GetComponent<tk2dSprite>();
            mDefColor = mSprite.color;
        }
                

        if (Define.IsEnglishLanguage())
        {
            //Color.white  Color.grayなら
            if (mDefColor == Color.white)
            {
                mSprite.color = new Color(024 / 255.0f, 255 / 255.0f, 245 / 255.0f, 1.0f);
            }
            else
            {
                mSprite.color = new Color(020 / 255.0f, 160 / 255.0f, 150 / 255.0f, 1.0f);
            }                        
        }
        else
        {
            //Color.white  Color.grayなら
            if (mDefColor == Color.white)
            {
                mSprite.color = Color.white;
            }
            else
            {
                mSprite.color = new Color(156 / 255.0f, 156 / 255.0f, 156 / 255.0f, 1.0f);
            }                        
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}

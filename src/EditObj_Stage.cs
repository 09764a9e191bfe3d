/*
 * Recolors the stage's child tk2d sprites for a color number. ColorUpdate asks Check about each
 * sprite. Check approves only wall sprites that are exactly white, which ColorUpdate tints from
 * WALL_COLOR. Check also tints block sprites from BLOCK_COLOR itself, but returns false for them.
 */
using UnityEngine;

/// <summary>
/// 外部参照で読むためだけのクラス
/// </summary>
public class EditObj_Stage : MonoBehaviour
{
   private Color[] WALL_COLOR =
      {
         Color.white, //無
         new Color(24 / 255.0f, 255 / 255.0f, 245 / 255.0f, 1.0f), //緑
         new Color(24 / 255.0f, 255 / 255.0f, 245 / 255.0f, 1.0f),  //青
         new Color(24 / 255.0f, 255 / 255.0f, 245 / 255.0f, 1.0f), //黄色
         new Color(24 / 255.0f, 255 / 255.0f, 245 / 255.0f, 1.0f)  //白
      };

   private Color AnotherColor = new Color(156 / 255.0f, 156 / 255.0f, 156 / 255.0f, 255 / 255.0f);

   private Color[] BLOCK_COLOR =
      {
         new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 255 / 255.0f), //無
         new Color(020 / 255.0f, 160 / 255.0f, 150 / 255.0f, 255 / 255.0f), //緑
         new Color(020 / 255.0f, 160 / 255.0f, 150 / 255.0f, 255 / 255.0f),  //青
         new Color(020 / 255.0f, 160 / 255.0f, 150 / 255.0f, 255 / 255.0f), //黄色
         new Color(020 / 255.0f, 160 / 255.0f, 150 / 255.0f, 255 / 255.0f)  //白
      };

    /// <summary>
    /// _no indexes both five-entry color tables, so it must be 0 to 4.
    /// </summary>
    public void ColorUpdate(int _no)
    {
        tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
        for (int ii = 0; ii < sprites.Length; ii++)
        {
           if (Check(sprites[ii], _no))
              sprites[ii].color = WALL_COLOR[_no];
        }
    }

    private bool Check(tk2dSprite _sprite, int _no)
    {
        if (_sprite == null)
           return false;

        if (_sprite.spriteId == 2) //カベなら
        {
           // This is an exact match, so once a wall has been tinted, later calls leave it alone.
           if (_sprite.color == Color.white)
           {
              return true;
           }
        }

        if (_sprite.spriteId == 4) //ブロックなら
        {
           // AnotherColor.r is 156/255, about 0.61, so any red below about 0.62 passes. Blocks
           // already tinted to 20/255 red pass again on later calls, while blocks set to white by
           // number 0 stop matching.
           if (_sprite.color.r - AnotherColor.r < 0.01f)
              _sprite.color = BLOCK_COLOR[_no];
        }

        if (_sprite.spriteId == 6) //ブロックなら
        {
           if (_sprite.color.r - AnotherColor.r < 0.01f)
              _sprite.color = BLOCK_COLOR[_no];
        }

        if (_sprite.spriteId == 22) //ブロックなら
        {
           if (_sprite.color.r - AnotherColor.r < 0.01f)
              _sprite.color = BLOCK_COLOR[_no];
        }
        if (_sprite.spriteId == 8) //ブロックなら
        {
           if (_sprite.color.r - AnotherColor.r < 0.01f)
              _sprite.color = BLOCK_COLOR[_no];
        }

        return false;
    }

}

/*
 * Bounces the ball off a box fitted with spring bars. Bar instances (MAIN_FLG off) check on
 * collision which side was hit, then store the ball and raise a flag. The main instance polls its
 * bars each frame: it impulses the stored ball away, clears the flag and may turn the box 180
 * degrees.
 */
using UnityEngine;

/// <summary>
/// バウンドする箱
/// </summary>
public class EditObj_SpringBox : MonoBehaviour
{
    /// 
    /// メンバ変数:デバッグ用
    /// 
    [SerializeField]
    Animator m_Animator;

    [SerializeField] private float m_SpringPower = 5;

    [Header("板")]
    [SerializeField]
    EditObj_SpringBox[] mBar;

    [Header("メイン処理フラグ")]
    [SerializeField]
    bool MAIN_FLG;

    bool mSpringFlg;
    public bool gsSpringFlg
    {
      get { return mSpringFlg; }
      set { mSpringFlg = value; }
    }

    GameObject mBall;
    public GameObject gsBall
    {
      get { return mBall; }
      set { mBall = value; }
    }

    Transform mBallParent;

    /// <summary>
    /// 反転カウント
    /// </summary>
    int mReverseCnt;

    void Update()
    {
      if (MAIN_FLG)
      {
        for (int i = 0; i < mBar.Length; i++)
        {
          if (mBar[i].gsSpringFlg)
          {
            if (m_Animator != null)
            {
              m_Animator.Play("SpringBox");
            }

            // The push direction is the box angle plus 90, plus 180 per bar index. At angle 0, bar
            // 0 pushes along (0,1) and bar 1 along (0,-1).
            CalcManager.mCalcVector3.z = (transform.eulerAngles.z + 90 + 180 * i) * Mathf.Deg2Rad;
            CalcManager.mCalcVector3.x = Mathf.Cos(CalcManager.mCalcVector3.z);
            CalcManager.mCalcVector3.y = Mathf.Sin(CalcManager.mCalcVector3.z);

            // The vector is rebuilt because z still holds the angle in radians, and z must be 0
            // before the vector is used as a force.
            CalcManager.mCalcVector3 = new Vector3(CalcManager.mCalcVector3.x, CalcManager.mCalcVector3.y, 0.0f);


            mBar[i].gsBall.rigidbody2D.AddForce(CalcManager.mCalcVector3 * m_SpringPower, ForceMode2D.Impulse);   //打ち返す

            mBar[i].gsSpringFlg = false;

            // The box flips only when the hit bar differs from mReverseCnt. With two bars and a
            // count of 0, a bar 1 hit flips the box and sets the count to (1 + 1) % 2 = 0, so a
            // bar 0 hit never flips it.
            if (mReverseCnt != i)
            {
              transform.Rotate(0.0f, 0.0f, 180.0f);    //箱の反転
              mReverseCnt = (i + 1) % mBar.Length;
            }
            
          }
        }
      }
    }

    void OnCollisionEnter2D(Collision2D _col)
    {
      if (MAIN_FLG) return;

      // The contact is parented to this bar only long enough to read its local position, and the
      // saved parent is restored on every path.
      if (_col.gameObject.tag != Challenge_Data.TAG_BALL && _col.gameObject.tag != "EditMoveObject") return;

      //親子付け保存
      mBallParent = _col.transform.parent;

      //子付け
      _col.transform.parent = transform;



      //ボックスが左右のうち、どちらにてバウンドしたか
      if (this.transform.name == "BoxSprite")
      {
        //左
        if (!CalcManager.CheckRotArea(CalcManager.mVector3Zero, _col.transform.localPosition, -90, 90))
        {
          //切り離し
          _col.transform.parent = mBallParent;
          return;
        }
      }else
      {
        //右
        if (!CalcManager.CheckRotArea(CalcManager.mVector3Zero, _col.transform.localPosition, 90, 270))
        {
          //切り離し
          _col.transform.parent = mBallParent;
          return;
        }      
      }
      


      //切り離し
      _col.transform.parent = mBallParent;



      // These are set only when the contact lies in this bar's arc, as CalcManager.CheckRotArea
      // tests it: -90 to 90 for the bar named BoxSprite, 90 to 270 for the others.
      mSpringFlg = true;
      mBall = _col.gameObject;
    }
}

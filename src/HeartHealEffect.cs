/*
 * Plays a heal effect made of particle copies arranged in a ring under an anchor. Play rebuilds
 * the ring through Init. The ring then either starts at full radius and moves inward, or starts at
 * the center and moves outward with a ripple. Update moves the copies and spins the anchor for
 * PLAY_TIME seconds, then keeps simulating the particles by hand. Everything runs on unscaled
 * time, so the effect plays while the time scale is zero.
 */
using UnityEngine;


/// <summary>
/// 心臓回復エフェクト
/// </summary>
public class HeartHealEffect : MonoBehaviour {

    /// 
    ///	フィールド:エフェクトを出す粒子の数
    /// 
    [Header("粒子数")]
    [SerializeField]
    private int HEAL_EFFECT_NUM = 5;
    /// 
    ///	フィールド:回復エフェクト
    /// 
    [Header("回復エフェクト")]
    [SerializeField]
    private ParticleSystem mHealEffectPref;

    private ParticleSystem[] mHealEffect;

    [SerializeField]
    [Header("エフェクト生成アンカー")]
    private Transform mHealEffectAnchor;

    [SerializeField]
    [Header("波紋エフェクト")]
    private ParticleSystem mWaveEffect;

    [SerializeField]
    [Header("移動距離")]
    private float mMoveLength;

    [Header("回転速度")]
    [SerializeField]
    private float mRotSpeed;

    private Vector3 [] mMoveVec;

    [SerializeField]
    [Header("再生時間")]
    private float PLAY_TIME;

    private float mPlayTime;

    private float REDUCE_EFFECT_CORR = 1.0f;

    private bool mShowEffectFlg;

    public int mEffectNo;

    /// 
    ///	フィールド:一時停止状態かどうか
    /// 
    private	bool mPauseFlg;

    /// <summary>
    /// Rebuilds the arrays and creates new particle copies on every Play, destroying the previous ones.
    /// </summary>
    private void Init()
    {
        // Copies from an earlier Play are destroyed first, so repeated plays don't pile up.
        if (mHealEffect != null)
        {
            for (int i = 0; i < mHealEffect.Length; i++)
            {
                Destroy(mHealEffect[i].gameObject);
            }
        }
        mMoveVec = new Vector3[HEAL_EFFECT_NUM];
        mHealEffect = new ParticleSystem[HEAL_EFFECT_NUM];

        // HEAL_EFFECT_NUM must be at least 1 for this first entry to exist.
        mMoveVec[0] = Vector3.up;

        //粒子数で等分にベクトルを回していく
        for (int i = 1; i < mMoveVec.Length; i++ )
        {
            // Each vector is the previous one turned -360/N degrees about Z. With 5 copies, the
            // steps are -72 degrees apart, starting from straight up.
            mMoveVec[i] = CalcManager.PosRotation2D(mMoveVec[i - 1], CalcManager.mVector3Zero, -360.0f / HEAL_EFFECT_NUM, CalcManager.AXIS.Z);
        }

        //フレーム初期化
        CalcManager.mCalcVector3 = CalcManager.mVector3Zero;
        // This is the spawn offset (0,0,-10) from the anchor. Play reuses this shared vector as
        // the start point of the outward variant, so nothing may change it in between.
        CalcManager.mCalcVector3.z = -10;

        for (int i = 0; i < mMoveVec.Length; i++)
        {
            mHealEffect[i] = Instantiate(mHealEffectPref, mHealEffectAnchor.position + CalcManager.mCalcVector3, Quaternion.identity);

            mHealEffect[i].transform.parent = mHealEffectAnchor;
        }

        mPlayTime = PLAY_TIME;
    }

    public void Play(bool _show)
    {
        Init();

        mShowEffectFlg = _show;

        for (int i = 0; i < mMoveVec.Length; i++)
        {
            // The inward variant starts mMoveLength out along each direction, and the outward
            // variant starts at the spawn offset.
            mHealEffect[i].transform.localPosition = mShowEffectFlg ? mMoveVec[i] * mMoveLength : CalcManager.mCalcVector3;
            mHealEffect[i].Play();
        }

        // Restarts the clock that Update compares against PLAY_TIME.
        mPlayTime = 0;
        if(!mShowEffectFlg) mWaveEffect.Play();
    }
	
	// Update is called once per frame
	void Update()
    {

      // mMoveVec stays null until the first Play, so nothing runs before then.
      if(mPauseFlg || mMoveVec == null) return;

      mPlayTime += Time.unscaledDeltaTime;

      //再生時間が続く間移動
      if (mPlayTime < PLAY_TIME)
      {
        for (int i = 0; i < mMoveVec.Length; i++)
        {
          //大きくなるエフェクトなら
          if (mShowEffectFlg)
          {
            // The radius shrinks linearly. With mMoveLength 100 and PLAY_TIME 1, a copy is 75
            // units out at 0.25 s.
            mHealEffect[i].transform.SetLocalPosition(mMoveVec[i].x * mMoveLength * (1 - (mPlayTime / PLAY_TIME)),
                                                      mMoveVec[i].y * mMoveLength * (1 - (mPlayTime / PLAY_TIME)),
                                                      mMoveVec[i].z * mMoveLength * (1 - (mPlayTime / PLAY_TIME)));
          }
          else//縮小するエフェクトなら
          {
              // The radius grows linearly from zero, reaching 25 units at 0.25 s in the same
              // example, scaled by REDUCE_EFFECT_CORR (1).
              mHealEffect[i].transform.SetLocalPosition(mMoveVec[i].x * mMoveLength * (mPlayTime / PLAY_TIME) * REDUCE_EFFECT_CORR,
                                                        mMoveVec[i].y * mMoveLength * (mPlayTime / PLAY_TIME) * REDUCE_EFFECT_CORR,
                                                        mMoveVec[i].z * mMoveLength * (mPlayTime / PLAY_TIME) * REDUCE_EFFECT_CORR);
          }
        }

        // The ring spins at mRotSpeed degrees per second in the negative Z direction.
        mHealEffectAnchor.AddEulerAnglesZ(-mRotSpeed * Time.unscaledDeltaTime);
      }

        //粒子シミュレート
        for (int i = 0; i < mMoveVec.Length; i++)
        {
            // Positions freeze after PLAY_TIME, but the particles are still stepped by the
            // unscaled frame time without restarting.
            mHealEffect[i].Simulate(Time.unscaledDeltaTime, true, false);
        }
        if (!mShowEffectFlg)
        {
            mWaveEffect.Simulate(Time.unscaledDeltaTime, true, false);
        }
	}
}

/*
 * Acts as the goal. The first ball collision sinks the switch visual 4 units, plays the switch
 * sound, marks the event as occurred and reports game clear to the stage manager. SeDelay seconds
 * later, DelayPlay resizes and plays the goal particles if they are assigned, and plays a second
 * sound.
 */
using UnityEngine;

/// <summary>
/// ゴールスイッチ
/// </summary>
public class EditObj_GoalSwitch : OnceEventObject
{

    /// 
    /// メンバ変数:ゴールスイッチ
    /// 
    [Header("ゴールスイッチ")]
    [SerializeField]private GameObject mGoalSwitch;
    /// 
    /// メンバ変数:スイッチ
    /// 
      [SerializeField]
      [Header("スイッチ")]
    private StageEdit_Obj mGoalSwitchObj;

    /// 
    /// メンバ変数:パーティクル
    /// 
    [SerializeField]
    [Header("パーティクル")]
    private GoalEffectScript mGallEffect;

    /// <summary>
    /// Seconds between the press sound and the effect sound in DelayPlay.
    /// </summary>
    private float SeDelay = 0.15f;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

    public void OnCollisionEnter2D(Collision2D _col)
    {
      if (_col.gameObject.tag == Challenge_Data.TAG_BALL)
      {
        // もう作動したかどうか
        if (Occured) return;

        mGoalSwitch.transform.localPosition -= new Vector3(0, 4, 0);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SWITCH, false, 0.0f, 1.0f, 1.0f );

        // Invoke finds DelayPlay by its string name, so renaming that method silently stops the
        // effect.
        Invoke("DelayPlay", SeDelay);

        Occur();
        SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
      }
    }

    void DelayPlay()
    {
        if (mGallEffect)
        {
            mGallEffect.UpdateSize();
            mGallEffect.Play();

            Debug.Log("DelayPlay");
        }
        
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SWITCH_EFFECT, false, 0.0f, 1.0f, 1.0f);
    }
}

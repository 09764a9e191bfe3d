/*
 * At Start, sets this object's particle start color to StageEditDataManager.EFFECT_COLOR at the
 * assigned switch's color number. Without a ParticleSystem it does nothing.
 */
using UnityEngine;

/// <summary>
/// スイッチの起動エフェクト
/// </summary>
public class EditObj_SwitchEffect : MonoBehaviour
{
    /// 
    /// メンバ変数:スイッチオブジェクト
    /// 
    [SerializeField]
    [Header("スイッチオブジェクト")]
    private StageEdit_Obj mSwitch;

	// Use this for initialization
	void Start ()
	{
        ParticleSystem effectParticle = this.GetComponent<ParticleSystem>();

        if (effectParticle == null) return;

        effectParticle.startColor = StageEditDataManager.EFFECT_COLOR[mSwitch.GetColorNo()];
	}
}

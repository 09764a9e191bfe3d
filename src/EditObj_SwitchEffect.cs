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
        ParticleSystem mEfecParticle = this.GetComponent<ParticleSystem>();

        if (mEfecParticle == null) return;

        // Particle colour comes from the switch's colour number. Without a ParticleSystem nothing
        // changes.
        mEfecParticle.startColor = StageEditDataManager.EFFECT_COLOR[mSwitch.GetColorNo()];
	}
}

using UnityEngine;

/// <summary>
/// The goal switch's effect.
/// </summary>
public class GoalEffectScript : MonoBehaviour
{
	[SerializeField,Header("パーティクル")]private ParticleSystem mParticle;
	[SerializeField,Header("スイッチ")]private Transform mSwitch;

	/// <summary>
	/// Gives the particles the switch's scale, so a lengthened switch has a longer effect.
	/// </summary>
	public void UpdateSize()
	{
		mParticle.transform.localScale = mSwitch.localScale;
	}

	public void Play()
	{
		mParticle.Play();
	}
}

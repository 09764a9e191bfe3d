using UnityEngine;

/// <summary>
/// Plays sound effects and background music; kept across scene loads.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public enum SE_INDEX
	{
		BUTTON_COMMON,
		SWITCH,
		SWITCH_EFFECT,
		RELEASE_BALL
	}
	public enum BGM_INDEX
	{
		MENU,
		MAX_NUM
	}
	[SerializeField,Header("SE")]private AudioClip[] mSeClip;
	[SerializeField,Header("BGM")]private AudioClip[] mBgmClip;
	[SerializeField,Header("SE再生")]private AudioSource[] mSeSource;
	[SerializeField,Header("BGM再生")]private AudioSource mBgmSource;

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	/// <summary>
	/// Plays on the first idle SE source, or on the first source when all are busy.
	/// </summary>
	public void SePlay(SE_INDEX _se, bool _loop = false, float _delay = 0f, float _volume = 1f, float _pitch = 1f)
	{
		AudioSource source = mSeSource[0];
		for(int ii = 0;ii < mSeSource.Length;ii++)
		{
			if(!mSeSource[ii].isPlaying)
			{
				source = mSeSource[ii];
				break;
			}
		}
		source.clip = mSeClip[(int)_se];
		source.loop = _loop;
		source.volume = _volume;
		source.pitch = _pitch;
		if(_delay > 0f)
		{
			source.PlayDelayed(_delay);
		}
		else
		{
			source.Play();
		}
	}
	public void BgmPlay(BGM_INDEX _bgm, bool _loop)
	{
		mBgmSource.clip = mBgmClip[(int)_bgm];
		mBgmSource.loop = _loop;
		mBgmSource.Play();
	}
	/// <summary>
	/// Stops the music when _bgm is the one set; MAX_NUM stops whatever plays.
	/// </summary>
	public void BgmStop(BGM_INDEX _bgm)
	{
		if(_bgm == BGM_INDEX.MAX_NUM || mBgmSource.clip == mBgmClip[(int)_bgm])
		{
			mBgmSource.Stop();
		}
	}
	public void SetBgmVolume(float _volume)
	{
		mBgmSource.volume = _volume;
	}
}

using UnityEngine;
using Xunit;

/// <summary>
/// Edit_ColorLocalize, HeartHealEffect and IponeX_Fix on objects of their own, as a scene would hold them.
/// </summary>
public class EffectTests
{
	private static tk2dSprite Localized(Color _color)
	{
		GameObject go = new GameObject("Sprite");
		go.AddComponent<tk2dSprite>().color = _color;
		go.AddComponent<Edit_ColorLocalize>();
		return go.GetComponent<tk2dSprite>();
	}

	private static void Reenable(params tk2dSprite[] _sprites)
	{
		foreach(tk2dSprite sprite in _sprites)
		{
			sprite.gameObject.SetActive(false);
			sprite.gameObject.SetActive(true);
		}
	}

	[Fact]
	public void ColorLocalizeTintsByLanguageFromTheFirstColour()
	{
		Engine.Reset();
		Engine.Language = SystemLanguage.French;
		tk2dSprite white = Localized(Color.white), grey = Localized(Color.gray);
		Assert.True(white.color == new Color(24 / 255f, 1, 245 / 255f, 1));
		Assert.True(grey.color == new Color(20 / 255f, 160 / 255f, 150 / 255f, 1));
		Engine.Language = SystemLanguage.Japanese;
		Reenable(white, grey);
		Assert.True(white.color == Color.white);
		Assert.True(grey.color == new Color(156 / 255f, 156 / 255f, 156 / 255f, 1));
	}

	private static void AssertLocal(float _x, float _y, float _z, Transform _t)
	{
		Assert.True(_t.localPosition == new Vector3(_x, _y, _z), _t.localPosition.x + "," + _t.localPosition.y + "," + _t.localPosition.z);
	}

	[Fact]
	public void HeartHealSpreadsOrCollapsesItsParticlesWhileItsAnchorTurns()
	{
		Engine.Reset();
		GameObject go = new GameObject("Heal");
		Transform anchor = Scenes.Make("Anchor", go.transform, 100, 200).transform;
		HeartHealEffect heal = go.AddComponent<HeartHealEffect>();
		ParticleSystem wave = new GameObject("Wave").AddComponent<ParticleSystem>();
		Engine.SetField(heal, "HEAL_EFFECT_NUM", 4);
		Engine.SetField(heal, "mHealEffectPref", new GameObject("Particle").AddComponent<ParticleSystem>());
		Engine.SetField(heal, "mHealEffectAnchor", anchor);
		Engine.SetField(heal, "mWaveEffect", wave);
		Engine.SetField(heal, "mMoveLength", 10f);
		Engine.SetField(heal, "mRotSpeed", 90f);
		Engine.SetField(heal, "PLAY_TIME", 1f);
		heal.Play(true);
		Assert.Equal(4, anchor.childCount);
		AssertLocal(0, 10, 0, anchor.GetChild(0));
		AssertLocal(10, 0, 0, anchor.GetChild(1));
		Assert.True(anchor.GetChild(3).GetComponent<ParticleSystem>().isPlaying);
		Engine.Frame(0.5f);
		AssertLocal(0, 5, 0, anchor.GetChild(0));
		AssertLocal(-5, 0, 0, anchor.GetChild(3));
		Assert.Equal(315, anchor.localEulerAngles.z, 2);
		Engine.Frame(1f);
		Assert.Equal(315, anchor.localEulerAngles.z, 2);
		AssertLocal(0, 5, 0, anchor.GetChild(0));

		heal.Play(false);
		Assert.True(wave.isPlaying);
		AssertLocal(0, 0, -10, anchor.GetChild(6));
		Engine.Frame(0.25f);
		AssertLocal(0, -2.5f, 0, anchor.GetChild(6));
		Assert.Equal(292.5f, anchor.localEulerAngles.z, 2);
	}

	private static GameObject Fixed(float _y, bool _sprite)
	{
		GameObject go = Scenes.Make("Fix", null, 5, 50);
		tk2dSlicedSprite sliced = go.AddComponent<tk2dSlicedSprite>();
		sliced.dimensions = new Vector2(600, 400);
		IponeX_Fix fix = go.AddComponent<IponeX_Fix>();
		Engine.SetField(fix, "SetY", _y);
		Engine.SetField(fix, "mFixslicedSprite", _sprite ? sliced : null);
		return go;
	}

	[Fact]
	public void IponeXFixSetsItsYAndTheFrameHeight()
	{
		Engine.Reset();
		GameObject moved = null, kept = null;
		Engine.Build(() =>
		{
			moved = Fixed(100, true);
			kept = Fixed(0, false);
		});
		AssertLocal(5, 100, 0, moved.transform);
		Assert.True(moved.GetComponent<tk2dSlicedSprite>().dimensions == new Vector2(600, 672));
		AssertLocal(5, 50, 0, kept.transform);
		Assert.True(kept.GetComponent<tk2dSlicedSprite>().dimensions == new Vector2(600, 400));
	}
}

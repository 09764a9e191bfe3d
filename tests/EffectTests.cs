/*
 * Checks three display helpers by starting a scene and reading sprite colours, particle positions
 * and frame sizes. Edit_ColorLocalize swaps colours by language when a sprite is re-enabled.
 * HeartHealEffect arranges five particles around an anchor that turns, drawing them in or
 * spreading them out depending on a sent flag. IponeX_Fix places the help frame and sets its
 * height.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Edit_ColorLocalize and IponeX_Fix on the select screen, HeartHealEffect in the play scene.
/// </summary>
public class EffectTests : GameTest
{
	[Fact]
	public void ColorLocalizeTintsByLanguageFromTheFirstColour()
	{
		Start("EDIT_SELECT", ("EDIT_STAGE_OPEN", 1));
		// Two sprites that start with different base colours, checked before and after the
		// language changes.
		tk2dSprite white = Host.Find("TitleBar").GetComponent<tk2dSprite>(), grey = Host.Find("Footer").GetComponent<tk2dSprite>();
		Assert.True(white.color == new Color(24 / 255f, 1, 245 / 255f, 1));
		Assert.True(grey.color == new Color(20 / 255f, 160 / 255f, 150 / 255f, 1));
		// The new language only takes effect when each sprite is switched off and on again.
		Engine.Language = SystemLanguage.Japanese;
		foreach(tk2dSprite sprite in new[] { white, grey })
		{
			sprite.gameObject.SetActive(false);
			sprite.gameObject.SetActive(true);
		}
		Assert.True(white.color == Color.white);
		// The other base colour maps to a neutral grey of 156 in each channel.
		Assert.True(grey.color == new Color(156 / 255f, 156 / 255f, 156 / 255f, 1));
	}

	[Fact]
	public void HeartHealGathersOrSpreadsItsParticlesWhileItsAnchorTurns()
	{
		Start("CHALLENGE");
		Transform anchor = Host.Find("HealAnchor").transform;
		// Play with true draws the particles inward.
		Run("send HeartHeal Play true", "wait 0.5");
		Assert.Equal(5, anchor.childCount);
		// After 0.5 s the particles sit 100 × (1 − 16/30) ≈ 46.67 from the centre.
		float length = 100 * (1 - 16 / 30f);
		Assert.Equal(length, anchor.GetChild(0).localPosition.y, 2);
		// Five particles spaced 72° apart: the second sits at length × sin 72° on x.
		Assert.Equal(length * Mathf.Sin(72 * Mathf.Deg2Rad), anchor.GetChild(1).localPosition.x, 2);
		// The anchor turns clockwise, 48° by 0.5 s and 87° one second later.
		Assert.Equal(360 - 48, anchor.localEulerAngles.z, 2);
		Run("wait 1");
		Assert.Equal(360 - 87, anchor.localEulerAngles.z, 2);

		Run("send HeartHeal Play false", "wait 0.5");
		Assert.True(Host.Find("Wave").GetComponent<ParticleSystem>().isPlaying);
		// With false, the wave plays and the first particle moves out to 100 × 16/30 ≈ 53.33.
		Assert.Equal(100 * 16 / 30f, anchor.GetChild(0).localPosition.y, 2);
	}

	[Fact]
	public void IponeXFixSetsItsYAndTheFrameHeight()
	{
		Start("EDIT_SELECT");
		Transform frame = Host.Find("HelpFrame").transform;
		// The help frame ends up at y = −20 and 600 × 672 in size.
		Assert.Equal(-20, frame.localPosition.y);
		Assert.True(frame.GetComponent<tk2dSlicedSprite>().dimensions == new Vector2(600, 672));
	}
}

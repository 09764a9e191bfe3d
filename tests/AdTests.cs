/*
 * Tests AdManager by starting scenes through GameTest's Start and driving them with Run commands
 * such as send, tap, wait, network on or off, and video watched or skipped. Count finds how often
 * a message appears in the captured Output text. Skips reads a type's skip counter, which
 * PlayerPrefs keeps under its name plus "_DEFINE_SKIP_AD". Some tests set mNetwork or mLang before
 * Start to begin offline or in Japanese.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// AdManager on the ad stand-ins: start-up and banner, interstitial skip counts, switching ads off and
/// on, rectangle flags, the rewarded video, the no-video and review dialogs, sharing and quitting.
/// </summary>
public class AdTests : GameTest
{
	private static int Count(string _output, string _text)
	{
		return Regex.Matches(_output, Regex.Escape(_text)).Count;
	}

	private static int Skips(string _type)
	{
		return PlayerPrefs.GetInt(_type + "_DEFINE_SKIP_AD");
	}

	[Fact]
	public void StartUpShowsTheBannerOnceAndWaitsForTheNetwork()
	{
		string output = Output(() => Start("EDIT_SELECT", ("EDIT_STAGE_OPEN", 1)));
		Assert.Equal(1, Count(output, "Banner ad shown"));
		Assert.True(AdManager.IsAvailablAdFlg && AdManager.Instance.IsCanPlayVideoAd());
		AdManager ad = AdManager.Instance;
		// Showing a banner that is already shown prints nothing, while hiding it prints one line.
		Assert.Equal(0, Count(Output(() => ad.ShowBanner(AdManager.BANNER_POS.BOTTOM, true)), "Banner"));
		Assert.Equal(1, Count(Output(() => ad.ShowBanner(AdManager.BANNER_POS.BOTTOM, false)), "Banner ad hidden"));
		// A failed connection is tried again once a frame.
		Assert.Equal(4, Count(Output(() => Run("network off", "send AdManager HandleConnectFailure", "wait 0.1")), "Connect Failure"));
		Run("network on");
		GameObject other = new GameObject("Another");
		other.AddComponent<AdManager>();
		Run("wait 0.1");
		// The second AdManager removes itself; a destroyed Unity object converts to false, and
		// Instance stays the first one.
		Assert.False(other);
		Assert.Same(ad, AdManager.Instance);

		mNetwork = "off";
		output = Output(() => Start("EDIT_SELECT", ("EDIT_STAGE_OPEN", 1)));
		// Started offline, the banner is not shown and the ads are not set up until the network
		// returns.
		Assert.Equal(0, Count(output, "Banner ad shown"));
		Assert.False(AdManager.Instance.IsAdInit());
		Run("network on", "wait 0.1");
		Assert.True(AdManager.Instance.IsAdInit());
		Assert.Equal(1, Count(Output(() => AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true)), "Banner ad shown"));
	}

	[Fact]
	public void InterstitialShowsAfterItsSkipsAndResetsEveryCount()
	{
		Start("EDIT_MODE");
		AdManager ad = AdManager.Instance;
		string output = Output(() =>
		{
			ad.ShowInterstitial(AdManager.MOVIE_AD_TYPE.CLEAR);
			ad.ShowInterstitial(AdManager.MOVIE_AD_TYPE.CLEAR);
			ad.ShowInterstitial(AdManager.MOVIE_AD_TYPE.LOAD);
			ad.ShowInterstitial(AdManager.MOVIE_AD_TYPE.LOAD);
			// With a skip count of 2, two calls per type only count up. The third LOAD call shows
			// the ad and resets CLEAR to 0 as well.
			Assert.Equal(2, Skips("LOAD"));
			Assert.Equal(2, Skips("CLEAR"));
			ad.ShowInterstitial(AdManager.MOVIE_AD_TYPE.LOAD);
			Assert.Equal(0, Skips("CLEAR"));
			// Before the next one has loaded, a due type keeps its count and shows nothing.
			for(int ii = 0;ii < 3;ii++)
			{
				ad.ShowInterstitial(AdManager.MOVIE_AD_TYPE.CLEAR);
			}
			// The three CLEAR calls count 1, then 2, then find CLEAR due with nothing loaded, so
			// the count stays at 2. Frames(2) lets the next ad load.
			Assert.Equal(2, Skips("CLEAR"));
			Host.Frames(2);
		});
		Assert.Equal(1, Count(output, "InterstitialOpened"));
		output = Output(() =>
		{
			// CLEAR is due at 2 and the ad is loaded now, so this call opens it and resets the
			// count.
			ad.ShowInterstitial(AdManager.MOVIE_AD_TYPE.CLEAR);
			Host.Frames(1);
		});
		Assert.Equal(1, Count(output, "InterstitialOpened"));
		Assert.Equal(0, Skips("CLEAR"));
	}

	[Fact]
	public void AdsSwitchedOffShowNothingAndRectanglesKeepTheirFlags()
	{
		Start("EDIT_MODE");
		AdManager ad = AdManager.Instance;
		Assert.True(ad.ShowRectangle(AdManager.BANNER_POS.TOP));
		Assert.True(ad.ShowRectangle(AdManager.BANNER_POS.TOP));
		Assert.False(ad.ShowRectangle(AdManager.BANNER_POS.BOTTOM, false));
		Assert.False(ad.ShowRectangle(AdManager.BANNER_POS.TOP, false));
		Assert.True(ad.ShowRectangle(AdManager.BANNER_POS.BOTTOM));
		ad.NotAvailableAd();
		Assert.Equal(0, PlayerPrefs.GetInt(AdManager.PREF_AVAILABLE_AD));
		Assert.False(AdManager.IsAvailablAdFlg);
		Assert.False(ad.ShowRectangle(AdManager.BANNER_POS.BOTTOM));
		ad.ShowInterstitial(AdManager.MOVIE_AD_TYPE.LOAD);
		// While ads are off, interstitial calls do not count. After AvailableAd the count resumes
		// from 0 to 1.
		Assert.Equal(0, Skips("LOAD"));
		ad.AvailableAd();
		Assert.True(ad.ShowRectangle(AdManager.BANNER_POS.BOTTOM));
		Assert.False(ad.ShowRectangle(AdManager.BANNER_POS.TOP, false));
		ad.ShowInterstitial(AdManager.MOVIE_AD_TYPE.LOAD);
		Assert.Equal(1, Skips("LOAD"));
	}

	[Fact]
	public void RewardedVideoGivesPointsOnlyWhenWatched()
	{
		Start("EDIT_MODE");
		AudioSource bgm = Host.Find("Bgm").GetComponent<AudioSource>();
		Run("send AdManager PlayAdmobRewardedVideo", "wait 0.03");
		// Music is muted while the video plays and restored to 1 once it is watched, and the
		// points are given once.
		Assert.Equal(0, bgm.volume);
		Run("video watched", "wait 0.03");
		Assert.Equal(AdManager.POINT_VIDEO_AD, GameSaveData.GetGamePoint());
		Assert.Equal(1, PlayerPrefs.GetInt("MOVIE_AD_FLG"));
		Assert.Equal(1, bgm.volume);
		Assert.Contains("(no video is shown)", Output(() => Run("video watched", "wait 0.03")));
		Run("send AdManager PlayAdmobRewardedVideo", "wait 0.03", "video skipped", "wait 0.03");
		// A skipped video gives no points, so the total stays at one reward.
		Assert.Equal(AdManager.POINT_VIDEO_AD, GameSaveData.GetGamePoint());
		// A video's request that fails offline is made again until it is ready once more.
		Run("network off", "send AdManager PlayVideoAd", "wait 0.1", "network on", "wait 0.1");
		Assert.True(AdManager.Instance.IsCanPlayTapjoyRewardedVideo());
	}

	[Fact]
	public void NoVideoDialogShowsUntilItsButtonAndWaitCloseIt()
	{
		mNetwork = "off";
		Start("EDIT_MODE");
		Transform ad = Host.Find("AdManager").transform;
		Run("send AdManager PlayVideoAd");
		Assert.True(Child(ad, "AdDialog").activeSelf && Child(ad, "AdDialogBack").activeSelf);
		Run("tap ad_dialog", "wait 0.3");
		// After the tap, the dialog is still open at 0.3 and closed by 0.6, back and all.
		Assert.True(Child(ad, "AdDialog").activeSelf);
		Run("wait 0.3");
		Assert.False(Child(ad, "AdDialog").activeSelf || Child(ad, "AdDialogBack").activeSelf);
	}

	[Fact]
	public void ReviewDialogShowsItsTextWithTheLanguagesLabels()
	{
		Start("EDIT_MODE");
		string output = Output(() => Run("send AdManager ShowReviewDialog"));
		Assert.Contains("rate the app", output);
		Assert.Contains("[Rate Now | No, Thanks | Close]", output);
		mLang = "ja_JP.UTF-8";
		Start("EDIT_MODE");
		// Under a Japanese locale the first two labels change, while Close stays in English.
		Assert.Contains("[今すぐ評価！ | 評価しない | Close]", Output(() => Run("send AdManager ShowReviewDialog")));
	}

	[Fact]
	public void ExitGameSavesAndEndsAfterItsFrame()
	{
		Start("EDIT_SELECT", ("EDIT_STAGE_OPEN", 1));
		PlayerPrefs.SetInt("Unsaved", 1);
		Assert.True(Host.Run("send AdManager ExitGame"));
		// Run reports true while the game runs and false once it has ended. The pref set before
		// the exit is still there after the restart.
		Assert.False(Host.Run("wait 1"));
		Host.Start("EDIT_SELECT");
		Assert.Equal(1, PlayerPrefs.GetInt("Unsaved"));
	}

	[Fact]
	public void ShareSendsTheTextsGivenAndEscapesThemForLineAndTwitter()
	{
		Start("EDIT_MODE");
		string output = Output(() =>
		{
			AdManager.Instance.ShowShareLine("あ b&c");
			AdManager.Instance.ShowShareTwitter("x y");
			Run("send AdManager ShowShare Title Text");
		});
		Assert.Contains("Share: Title | Text | ", output);
		// The LINE text is percent-encoded from its UTF-8 bytes, with + for a space and %26 for &.
		// The Twitter text ends in an encoded # (%23).
		Assert.Contains("OpenURL: http://line.naver.jp/R/msg/text/?%E3%81%82+b%26c" + Environment.NewLine, output, StringComparison.OrdinalIgnoreCase);
		Assert.Contains("OpenURL: http://twitter.com/intent/tweet?text=x+y+%23", output);
	}
}

/*
 * Drives the edit-select screen through scripted starts, taps, typing and waits, then checks the
 * slot texts, lock and star states, dialogs, saved points and the loaded scene. Each test seeds
 * saved values through Start and sometimes sets the served record text (mRecords) or the network
 * state (mNetwork) first. Stats reads the five text fields of one slot in a fixed order, so one
 * array comparison covers a whole slot. Host.Start re-enters the screen from saved data, which
 * shows what was persisted as opposed to what was only drawn.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The edit-select screen: filling the slots, server failure, page turns, leaving, unlocking, the video
/// offer and renaming.
/// </summary>
public class EditSelectTests : GameTest
{
	/// <summary>
	/// Server records keyed by stage index: key 1 holds counts above what a slot can show, key 2
	/// belongs to a stage not marked as uploaded, and key 3 is absent.
	/// </summary>
	private const string RECORDS = "{\"0\":{\"playNum\":8,\"clearNum\":3,\"recommend\":2},\"1\":{\"playNum\":1234567,\"clearNum\":0,\"recommend\":10000}," +
		"\"2\":{\"playNum\":4,\"clearNum\":4,\"recommend\":4},\"4\":{\"playNum\":5,\"clearNum\":5,\"recommend\":1}}";
	/// <summary>
	/// The order in which Stats returns a slot's fields, and so the order of every expected array
	/// below.
	/// </summary>
	private static readonly string[] STATS = { "Name", "PlayNum", "ClearNum", "ClearRate", "Recommend" };

	/// <summary>
	/// Returns the texts of the named slot's fields in STATS order, for example the name first and
	/// the recommend count last.
	/// </summary>
	private static string[] Stats(string _slot)
	{
		return Array.ConvertAll(STATS, _n => Text(_slot, _n));
	}

	[Fact]
	public void OpeningFillsTheSlotsFromSavedStagesAndServerRecords()
	{
		mRecords = RECORDS;
		// Stage 0 gets a name and piece data, and stages 0 and 1 are marked as the uploaded copy,
		// so their server records are shown.
		Start("EDIT_SELECT", ("EDIT_STAGE_OPEN", 1), ("EDIT_STAGE_NAME_0", "First"), ("EDIT_STAGE_DATA_0", SAMPLE),
			("EDIT_STAGE_SAME_UPLOAD_0", 1), ("EDIT_STAGE_SAME_UPLOAD_1", 1));
		// Stage 0 is on the first of five pages.
		Assert.Equal("1/5", Host.Find("PageText").GetComponent<TextMesh>().text);
		// The clear rate is clearNum over playNum: 3 / 8 = 37.50％, with two decimals.
		Assert.Equal(new[] { "First", "8 times", "3 times", "37.50％", "2" }, Stats("slot1"));
		Assert.True(Child("slot1", "Star").activeSelf);
		Assert.False(Child("slot1", "Lock").activeSelf);
		Assert.False(Child("slot1", "CreateText").activeSelf);
		// The stage's pieces are built under the slot's anchor; the same SAMPLE data gives 11
		// pieces in the play scene too.
		Assert.Equal(11, Child("slot1", "CreateAnchor").transform.childCount);
		Assert.True(Child("slot1", "Background").GetComponent<tk2dSprite>().color == StageEditDataManager.BACK_COLOR[1]);
		Assert.False(Child("Help", "HelpPanel").activeSelf);
		// Counts past the display's limits are capped; no clears shows a rate of zero.
		Assert.Equal(new[] { "", "999999 times", "0 times", "0％", "9999" }, Stats("slot2"));
		// Stage 1 has no unlock save, so its lock shows even though it has a record.
		Assert.True(Child("slot2", "Lock").activeSelf);
		// A stage that is not the uploaded one shows zeros in grey, whatever the server holds.
		Assert.Equal(new[] { "", "0 times", "0 times", "0％", "0" }, Stats("slot3"));
		Assert.False(Child("slot3", "Star").activeSelf);
		Assert.True(Child("slot3", "PlayNum").GetComponent<TextMesh>().color == Color.gray);
	}

	[Fact]
	public void HelpOpensOnTheFirstVisitOnlyAndHoldsTheBackKey()
	{
		// No saved values, so this is a first visit and the help panel is open.
		Start("EDIT_SELECT");
		Assert.True(Host.Find("HelpPanel").activeSelf);
		// While help is open, escape does not leave the screen.
		Run("key escape", "wait 1");
		Assert.Equal("EDIT_SELECT", Application.loadedLevelName);
		Run("tap help_close");
		Assert.False(Child("Help", "HelpPanel").activeSelf);
		// The second entry no longer opens help, so closing it on the first visit is remembered.
		Host.Start("EDIT_SELECT");
		Assert.False(Child("Help", "HelpPanel").activeSelf);
	}

	[Fact]
	public void ServerFailureOffersRetryThenReturn()
	{
		// Every server request fails until the test sends "network on".
		mNetwork = "off";
		Start("EDIT_SELECT", ("EDIT_STAGE_OPEN", 1));
		Assert.Equal("Connection failed.\nTry again?", DialogText());
		// A retry that fails again shows the same prompt and leaves the counts blank.
		Run("tap yes", "wait 0.1");
		Assert.Equal("Connection failed.\nTry again?", DialogText());
		Assert.Equal("", Text("slot1", "PlayNum"));
		// Declining the retry asks to go back to EDIT_MODE, and confirming loads it.
		Run("tap no", "wait 0.2");
		Assert.Equal("Back to the mode select.", DialogText());
		Run("tap yes", "wait 1");
		Assert.Equal("EDIT_MODE", Application.loadedLevelName);

		Host.Start("EDIT_SELECT");
		// With the network back, retrying fills slot1 with zeros because no records are served.
		Run("network on", "tap yes", "wait 0.1");
		Assert.Null(DialogText());
		Assert.Equal("0 times", Text("slot1", "PlayNum"));
	}

	[Fact]
	public void PageTurnsWrapAndReuseTheServerRecords()
	{
		mRecords = RECORDS;
		// Stage 4 is the first slot of page 2, so four slots fill a page, and stage 16 begins page
		// 5.
		Start("EDIT_SELECT", ("EDIT_STAGE_OPEN", 1), ("EDIT_STAGE_NAME_4", "Fifth"), ("EDIT_STAGE_SAME_UPLOAD_4", 1),
			("EDIT_STAGE_NAME_16", "Last"));
		// The network goes off before the page turn, and no failure dialog follows, so the records
		// fetched on opening serve later pages.
		Run("network off", "tap next");
		Assert.Equal("2/5", Host.Find("PageText").GetComponent<TextMesh>().text);
		Assert.Null(DialogText());
		// Record 4 gives 5 / 5 = 100.00％.
		Assert.Equal(new[] { "Fifth", "5 times", "5 times", "100.00％", "1" }, Stats("slot1"));
		// From page 2, two steps back go 2 → 1 → 5, wrapping below the first page.
		Run("tap prev", "tap prev");
		Assert.Equal("5/5", Host.Find("PageText").GetComponent<TextMesh>().text);
		Assert.Equal("Last", Text("slot1", "Name"));
		// Forward from the last page wraps to page 1, and the saved page number is zero-based.
		Run("tap next");
		Assert.Equal("1/5", Host.Find("PageText").GetComponent<TextMesh>().text);
		Assert.Equal(0, StageEditDataManager.GetEditPageNo());
	}

	[Fact]
	public void OpeningASlotEditsItsStageAndReturnLeaves()
	{
		// Stage 1 is unlocked, so tapping slot2 opens the editor instead of the unlock dialog.
		Start("EDIT_SELECT", ("EDIT_STAGE_OPEN", 1), ("EDIT_STAGE_UNLOCK_1", 1));
		// The scene is still the same after 0.3 s and changes by 0.6 s, so opening waits before
		// the scene change.
		Run("tap slot2", "wait 0.3");
		Assert.Equal("EDIT_SELECT", Application.loadedLevelName);
		Run("wait 0.3");
		Assert.Equal("STAGE_EDIT", Application.loadedLevelName);
		// The editor is told the zero-based stage of the tapped slot: slot2 is stage 1.
		Assert.Equal(1, StageEditDataManager.GetEditStageNo());
		Host.Start("EDIT_SELECT");
		// The return button and the escape key both lead back to EDIT_MODE.
		Run("tap return", "wait 1");
		Assert.Equal("EDIT_MODE", Application.loadedLevelName);
		Host.Start("EDIT_SELECT");
		Run("key escape", "wait 1");
		Assert.Equal("EDIT_MODE", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockingASlotSpendsPoints()
	{
		// 600 points cover one 500-point unlock with 100 left over.
		Start("EDIT_SELECT", ("EDIT_STAGE_OPEN", 1), ("GamePoint", 600));
		// A lock shows white while the points cover its price.
		Assert.True(Child("slot3", "Lock").GetComponent<tk2dSprite>().color == Color.white);
		Run("tap slot2");
		Assert.Equal("Use 500 points\nto unlock this slot?", DialogText());
		Run("tap yes");
		// 600 − 500 = 100, saved at once.
		Assert.Equal(100, GameSaveData.GetGamePoint());
		Assert.True(Child("slot2", "UnlockEffect").GetComponent<ParticleSystem>().isPlaying);
		// The lock stays visible while the unlock effect plays and is gone after 0.6 s, when the
		// create text appears.
		Assert.True(Child("slot2", "Lock").activeSelf);
		Run("wait 0.6");
		Assert.False(Child("slot2", "Lock").activeSelf);
		Assert.True(Child("slot2", "CreateText").activeSelf);
		// Points now short: the other locks grey while the screen is open.
		Assert.True(Child("slot3", "Lock").GetComponent<tk2dSprite>().color == Color.gray);
		// Reopening keeps the slot unlocked and the points spent only once.
		Host.Start("EDIT_SELECT");
		Assert.False(Child("slot2", "Lock").activeSelf);
		Assert.Equal(100, GameSaveData.GetGamePoint());
	}

	[Fact]
	public void ShortOfPointsOffersAVideoOnceEveryThreeMinutes()
	{
		// 100 points are short of the 500-point price, so the unlock is replaced by a video offer.
		Start("EDIT_SELECT", ("EDIT_STAGE_OPEN", 1), ("GamePoint", 100));
		Run("tap slot2");
		Assert.Equal("Not enough points." + Environment.NewLine + "Watch a video\nto get 100 points?", DialogText());
		// Watching adds 100 points, 100 + 100 = 200, still short, so the slot stays locked.
		Run("tap yes", "wait 1");
		Assert.Equal("You got 100 points!", DialogText());
		Assert.Equal(200, GameSaveData.GetGamePoint());
		Assert.True(Child("slot2", "Lock").activeSelf);
		// A second try straight after only says points are short, without the video offer.
		Run("tap yes", "tap slot2");
		Assert.Equal("Not enough points.", DialogText());
		// Moves the saved video time 181 s into the past, one second beyond three minutes, which
		// brings the offer back.
		PlayerPrefs.SetString("MOVIE_AD_SAVE_TIME", DateTime.Now.AddSeconds(-181).ToBinary().ToString());
		Run("tap yes", "tap slot2");
		Assert.StartsWith("Not enough points." + Environment.NewLine + "Watch", DialogText());
		// The video flag reads 0 after the offer has been shown again.
		Assert.Equal(0, PlayerPrefs.GetInt("MOVIE_AD_FLG"));
	}

	[Fact]
	public void RenamingASlotFiltersWordsAndDropsTheUploadMark()
	{
		mRecords = RECORDS;
		// Stage 0 starts as the uploaded copy, so its record 0 is shown.
		Start("EDIT_SELECT", ("EDIT_STAGE_OPEN", 1), ("EDIT_STAGE_NAME_0", "First"), ("EDIT_STAGE_SAME_UPLOAD_0", 1));
		// The tab and the listed word are both removed, leaving "my stage".
		Run("type 1 my\tfuck stage");
		// Renaming clears the uploaded mark, so the record's counts give way to grey zeros.
		Assert.Equal(new[] { "my stage", "0 times", "0 times", "0％", "0" }, Stats("slot1"));
		Assert.False(Child("slot1", "Star").activeSelf);
		Assert.True(Child("slot1", "Recommend").GetComponent<TextMesh>().color == Color.gray);
		// The new name and the cleared mark are saved, since both survive reopening.
		Host.Start("EDIT_SELECT");
		Assert.Equal(new[] { "my stage", "0 times", "0 times", "0％", "0" }, Stats("slot1"));
		Assert.False(StageEditDataManager.IsSameUploadStage(0));
	}

	[Fact]
	public void WordFilterIsExactAndRemovesInListOrder()
	{
		Start("EDIT_SELECT", ("EDIT_STAGE_OPEN", 1));
		// Only the exact lower-case word is removed; the capitals and the space before it are
		// kept.
		Run("type 1 FUCK fuck");
		Assert.Equal("FUCK ", Text("slot1", "Name"));
		// Removing SEX joins a word that comes later in the list; the other way round it stays.
		Run("type 2 死SEXね", "type 3 SE死ねX");
		// Removing SEX from the middle forms another listed word, which is removed later in the
		// same pass, leaving nothing.
		Assert.Equal("", Text("slot2", "Name"));
		// Here the inner word is removed first and forms SEX, which comes earlier in the list and
		// is not checked again.
		Assert.Equal("SEX", Text("slot3", "Name"));
	}
}

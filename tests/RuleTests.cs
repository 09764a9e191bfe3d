/*
 * Checks the parsing, geometry, path, scene and dialog rules that the other tests rely on. Some
 * tests call static helpers directly; others start a scene and drive SceneManager or
 * Tk2dDialogManager, reading back flags, names and sent method names. Receiver counts the messages
 * a dialog delivers by appending the name of each method called.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules the jobs rest on: the saved stage text, the rotation area, path walking, scene changes during a
/// fade and the dialog's buttons.
/// </summary>
public class RuleTests : GameTest
{
	/// <summary>Keeps the names of the methods a dialog sends to it.</summary>
	public class Receiver : MonoBehaviour
	{
		/// <summary>
		/// Appended to by each method call, so the order and count of calls can be read back.
		/// </summary>
		public string mSent = "";

		/// <summary>
		/// Private, and reached only by its name from the dialog.
		/// </summary>
		private void Yes()
		{
			mSent += "Yes";
		}

		private void No()
		{
			mSent += "No";
		}
	}

	[Fact]
	public void StageTextParsesWithoutAndWithPieces()
	{
		// Without ';' only the stage colour and version are read, and the piece array stays null.
		StageEditDataManager.EditStageData data = StageEditDataManager.ConvertEditStageData("3,2");
		Assert.Equal((3, 2), (data.backColor, data.stageVersion));
		Assert.Null(data.objData);
		// After the colour and version, each ';' part is one piece: h, v, objNo, scaling, rot.
		data = StageEditDataManager.ConvertEditStageData("0,1;4,2,6,1,3;8,11,19,0,0");
		Assert.Equal(2, data.objData.Length);
		Assert.Equal((4, 2, 6, 1, 3), (data.objData[0].h, data.objData[0].v, data.objData[0].objNo, data.objData[0].scaling, data.objData[0].rot));
		Assert.Equal((8, 11, 19, 0, 0), (data.objData[1].h, data.objData[1].v, data.objData[1].objNo, data.objData[1].scaling, data.objData[1].rot));
	}

	[Fact]
	public void RotAreaWrapsAcross360()
	{
		Vector3 center = new Vector3(10, 10, 0);
		// Each case gives an offset from the centre, an angle range, and whether the point lies
		// inside.
		var cases = new (float x, float y, float from, float to, bool inside)[]
		{
			(0, 5, -90, 90, true), (5, 0, -90, 90, true), (-5, 0, -90, 90, true), (-3, 5, -90, 90, true), (-5, -5, -90, 90, false),
			(0, -5, -90, 90, false), (0, -5, 90, 270, true), (-5, -5, 90, 270, true), (-3, 5, 90, 270, false), (-3, 5, 270, 450, true),
			(-5, -5, 270, 450, false)
		};
		foreach(var c in cases)
		{
			Assert.True(CalcManager.CheckRotArea(center, center + new Vector3(c.x, c.y, 0), c.from, c.to) == c.inside, c.ToString());
		}
	}

	[Fact]
	public void MovePathGoesBackAndForth()
	{
		Engine.Reset();
		Transform[] points = { new GameObject("0").transform, new GameObject("1").transform, new GameObject("2").transform };
		MovePath path = new MovePath(points, Direction.Foward);
		// Starting at point 0 going forward, the path reverses at each end without repeating it: 1
		// 2 1 0 1 2.
		Assert.Equal("1 2 1 0 1 2", string.Join(" ", Enumerable.Range(0, 6).Select(_ii => path.Next().name)));
	}

	[Fact]
	public void SceneChangeIgnoresASecondChangeDuringTheFade()
	{
		Start("EDIT_MODE");
		SceneManager scenes = SingletonCustom<SceneManager>.Instance;
		Assert.True(scenes.CheckNowScene(SceneManager.SCENE_TYPE.EDIT_MODE));
		Assert.False(scenes.CheckPrevScene(SceneManager.SCENE_TYPE.EDIT_MODE));
		// Starts a fade out to STAGE_EDIT; 0.3 s later, the scene has not changed yet.
		scenes.NextScene(SceneManager.SCENE_TYPE.STAGE_EDIT, LoadingManager.FADE_TYPE.OUT);
		Run("wait 0.3");
		// This second request during the fade is ignored: the fade flag stays set and CHALLENGE is
		// never loaded.
		scenes.NextScene(SceneManager.SCENE_TYPE.CHALLENGE);
		Assert.True(scenes.GetFadeFlg());
		Assert.Equal("EDIT_MODE", Application.loadedLevelName);
		Run("wait 1");
		Assert.Equal("STAGE_EDIT", Application.loadedLevelName);
		// Once loaded, the previous scene is EDIT_MODE and the fade flag is cleared.
		Assert.True(scenes.CheckNowScene(SceneManager.SCENE_TYPE.STAGE_EDIT));
		Assert.True(scenes.CheckPrevScene(SceneManager.SCENE_TYPE.EDIT_MODE));
		Assert.False(scenes.GetFadeFlg());
	}

	[Fact]
	public void DialogButtonsSendTheMethodGivenForEach()
	{
		Start("EDIT_SELECT", ("EDIT_STAGE_OPEN", 1));
		Tk2dDialogManager dialog = SingletonCustom<Tk2dDialogManager>.Instance;
		Receiver yes = new GameObject("Yes").AddComponent<Receiver>(), no = new GameObject("No").AddComponent<Receiver>();
		// Each button is given an object and the name of the method to call on it.
		dialog.OpenDialog("two", yes.gameObject, "Yes", no.gameObject, "No", "yes", "no");
		// Tapping no calls No on its own receiver only and closes the dialog.
		Run("tap no");
		Assert.Equal(("", "No"), (yes.mSent, no.mSent));
		Assert.False(dialog.IsOpenDialog());
		dialog.OpenDialog("two", yes.gameObject, "Yes", no.gameObject, "No", "yes", "no");
		Run("tap yes");
		// A dialog with a target for yes only: tapping no sends nothing.
		dialog.OpenDialog("yes only", yes.gameObject, "Yes", "yes", "no");
		Run("tap no");
		Assert.Equal(("Yes", "No"), (yes.mSent, no.mSent));
		// Without targets, the dialog shows a single OK button in a frame 625 wide and 400 tall.
		dialog.OpenDialog("ok", -1f, 0f, 625f);
		Assert.False(Child("Dialog", "no").activeSelf);
		Assert.Equal("OK", Text("Dialog", "yes"));
		Assert.True(Child("Dialog", "Frame").GetComponent<tk2dSlicedSprite>().dimensions == new Vector2(625, 400));
		dialog.OpenDialog("one", yes.gameObject, "Yes");
		// Closing directly means the later yes tap sends nothing, since mSent is still "Yes".
		dialog.DirectDialogClose();
		Run("tap yes");
		Assert.Equal("Yes", yes.mSent);
		Assert.False(dialog.IsOpenDialog());
	}
}

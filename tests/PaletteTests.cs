/*
 * Exercises the stage editor's palette with scripted pointer down, move and up events at screen
 * positions, then checks what was selected, created and framed. Pressing a palette button moves
 * the palette frame onto it. Dragging from a button puts a new piece under CreatePos at a grid
 * position, with the select frame following it. The delete button toggles delete mode and hides
 * the palette frame.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The stage editor's piece palette: previews, selecting, sliding a new piece onto the grid, delete mode.
/// </summary>
public class PaletteTests : GameTest
{
	/// <summary>
	/// Returns the first StageEdit_Obj under the palette button with the given number, which is
	/// that button's preview piece.
	/// </summary>
	private static StageEdit_Obj Preview(int _no)
	{
		return Host.Find("Button" + _no).GetComponentsInChildren<StageEdit_Obj>()[0];
	}

	[Fact]
	public void PaletteSelectsAndSlidesANewPieceOntoTheGrid()
	{
		Start("STAGE_EDIT");
		// A press on the second palette button selects it without creating anything.
		Run("down 160 200");
		Assert.True(Host.Find("PaletteFrame").transform.position == Host.Find("Button2").transform.position);
		Assert.Equal(0, Host.Find("CreatePos").transform.childCount);
		// The later press and drag at 500,900 still leaves a single piece, so it does not create
		// another.
		Run("move 300 600", "move 310 640", "up 310 640", "down 500 900", "move 520 900", "up 520 900");
		Transform pos = Host.Find("CreatePos").transform;
		Assert.Equal(1, pos.childCount);
		Assert.NotNull(Child(pos, "FallBar"));
		// The new piece snaps to a cell at 320,656, and the select frame moves with it.
		Assert.True(pos.GetChild(0).position == new Vector3(320, 656, 0));
		Assert.True(Host.Find("SelectFrame").transform.position == new Vector3(320, 656, 0));
		// Delete toggles: the first tap enters delete mode and hides the palette frame, the second
		// shows it again.
		Run("tap delete");
		Assert.True(Object.FindObjectOfType<StageEdit_Stage>().IsDeleteMode());
		Assert.False(Child("ObjManager", "PaletteFrame").activeSelf);
		Run("tap delete");
		Assert.True(Child("ObjManager", "PaletteFrame").activeSelf);
	}

	[Fact]
	public void PreviewsFitACellInTheLanguageColour()
	{
		Start("STAGE_EDIT");
		// Previews are drawn at half scale to fit a palette cell.
		Assert.Equal(0.5f, Preview(5).transform.localScale.y, 3);
		Assert.True(Preview(9).GetComponentsInChildren<tk2dSprite>()[0].color == StageEditDataManager.OBJ_COLOR[3]);
		// A Japanese locale switches previews from OBJ_COLOR[3] to OBJ_COLOR[0].
		mLang = "ja_JP.UTF-8";
		Start("STAGE_EDIT");
		Assert.True(Preview(9).GetComponentsInChildren<tk2dSprite>()[0].color == StageEditDataManager.OBJ_COLOR[0]);
	}

	[Fact]
	public void SlidPieceKeepsThePaletteTurnAndStaysInTheGrid()
	{
		Start("STAGE_EDIT");
		Transform pos = Host.Find("CreatePos").transform;
		Run("down 352 200", "move 300 600", "up 300 600");
		// Turns the piece created first, and the palette button's preview turns with it, since the
		// next piece comes out at 270°.
		pos.GetChild(0).GetComponent<StageEdit_Obj>().ObjRotation(1, false, Object.FindObjectOfType<StageEdit_ObjManager>(), false);
		// The drag ends at 640,0, off the grid, and the piece is kept inside at 544,336.
		Run("down 352 200", "move 630 0", "move 640 0", "up 640 0");
		Transform piece = pos.GetChild(1);
		Assert.Equal(270, piece.eulerAngles.z, 3);
		Assert.True(piece.position == new Vector3(544, 336, 0));
		// The select frame is resized to the new piece's size, 132 × 68.
		Assert.True(Host.Find("SelectFrame").GetComponent<tk2dSlicedSprite>().dimensions == new Vector2(132, 68));
	}
}

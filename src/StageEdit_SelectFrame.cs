/*
 * Resizes a sliced frame sprite so it covers a block of grid cells plus a fixed margin.
 */
using UnityEngine;

public class StageEdit_SelectFrame : MonoBehaviour {
	private Vector2 FRAME_SIZE = new Vector2(4.0f, 4.0f);
	[Header("フレーム"),SerializeField] private tk2dSlicedController mFrame = null;

    public void SetFrameSize(int _x, int _y) {
        // Each size is cell count times the grid size plus 4; if GRID_SIZE.x were 1, _x = 3 would
        // give a width of 7.
        mFrame.DimensionsX = StageEdit_Stage.GRID_SIZE.x * _x + FRAME_SIZE.x;
        mFrame.DimensionsY = StageEdit_Stage.GRID_SIZE.y * _y + FRAME_SIZE.y;
    }
}

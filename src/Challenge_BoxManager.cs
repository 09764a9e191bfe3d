using UnityEngine;

/// <summary>
/// Keeps the body of the stage being played.
/// </summary>
public class Challenge_BoxManager : MonoBehaviour
{
	private Rigidbody2D mStage;

	public void SetStage(Rigidbody2D _stage)
	{
		mStage = _stage;
	}
}

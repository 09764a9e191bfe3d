/*
 * Plays a saved editor stage in the CHALLENGE scene and checks how the stage is built and how each
 * piece acts on the balls. Tests seed stage data, then use scripted contacts, velocity changes,
 * waits and sent messages against named objects and read back positions, angles, velocities and
 * flags. A share copy of the stage can be built next to the play stage and swapped in and out.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// A saved stage built for play, its share copy, and each piece's play behaviour on the ball.
/// </summary>
public class PieceTests : GameTest
{
	/// <summary>
	/// Returns the current Rigidbody2D velocity of the named object.
	/// </summary>
	private static Vector2 Velocity(string _name)
	{
		return Host.Find(_name).GetComponent<Rigidbody2D>().velocity;
	}

	/// <summary>
	/// Checks both velocity components to three decimal places.
	/// </summary>
	private static void AssertVelocity(float _x, float _y, string _name)
	{
		Assert.Equal(_x, Velocity(_name).x, 3);
		Assert.Equal(_y, Velocity(_name).y, 3);
	}

	[Fact]
	public void PlayBuildsTheStageChosenInTheEditor()
	{
		// The saved stage number chooses which stage data is built, here stage 3.
		Start("CHALLENGE", ("EDIT_STAGE_NO", 3), ("EDIT_STAGE_DATA_3", SAMPLE));
		Assert.Equal(11, Host.Find("Stage").GetComponentsInChildren<StageEdit_Obj>().Length);
		GameObject ball = Host.Find("Ball");
		// The ball is moved under EditStageManager and takes part in physics, since it is not
		// kinematic.
		Assert.Equal("EditStageManager", ball.transform.parent.name);
		Assert.False(ball.GetComponent<Rigidbody2D>().isKinematic);
		Assert.True(ball.transform.position == new Vector3(320, 792, -50));
		Assert.True(Host.Find("Block").transform.position == new Vector3(128, 856, 0));
		Assert.Equal(270, Host.Find("Block").transform.eulerAngles.z, 3);
		Assert.True(Host.Find("Background").GetComponent<tk2dSprite>().color == StageEditDataManager.BACK_COLOR[1]);
		// Eight pieces count as filled cells: each weight grows by half its size for each of the other 100.
		Assert.Equal(816, Host.Find("Weight1").GetComponent<BoxCollider2D>().size.x, 3);
	}

	[Fact]
	public void ShareCopyIsBuiltOnceAndSwapsWithThePlayStage()
	{
		Start("CHALLENGE", ("EDIT_STAGE_DATA_0", SAMPLE));
		GameObject ball = Host.Find("Ball"), play = Host.Find("CreateAnchor"), share = Host.Find("ShareAnchor"), back = Host.Find("Background");
		// Building the share copy hides the play stage and the ball.
		Run("send EditStageManager CreateShareStage");
		Assert.False(play.activeSelf);
		Assert.False(ball.activeSelf);
		Assert.Equal(11, share.GetComponentsInChildren<StageEdit_Obj>().Length);
		// Passing false hides the share copy and shows the play stage and the ball again.
		Run("send EditStageManager ShowShareEditStage false");
		Assert.False(share.activeSelf);
		Assert.True(play.activeSelf && ball.activeSelf);
		// The second build reuses the first copy: still 11 children, not 22.
		Run("send EditStageManager CreateShareStage", "send EditStageManager InvisibleBackGround");
		Assert.True(share.activeSelf);
		Assert.Equal(11, share.transform.childCount);
		Assert.False(back.activeSelf);
	}

	[Fact]
	public void GoalSwitchClearsOnTheFirstBallContactOnly()
	{
		Start("CHALLENGE", ("EDIT_STAGE_DATA_0", SAMPLE));
		GameObject button = Host.Find("Button");
		// A contact from LightBall does not count as the ball.
		Run("contact GoalSwitch 0.1 LightBall");
		Assert.False(Object.FindObjectOfType<Challenge_StageManager>().IsGameClear());
		// The ball's first contact clears the stage and presses the button to y = 8; the later
		// contact changes nothing.
		Run("contact GoalSwitch 0.3", "contact GoalSwitch 0.1");
		Assert.True(Object.FindObjectOfType<Challenge_StageManager>().IsGameClear());
		Assert.Equal(8, button.transform.localPosition.y, 3);
		Assert.True(Host.Find("GoalEffect").GetComponent<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void FallBarFallsAfterTheBallStaysItsWaitInAll()
	{
		Start("CHALLENGE", ("EDIT_STAGE_DATA_0", SAMPLE));
		GameObject bar = Host.Find("FallBar");
		// LightBall's 1.5 s does not count; the ball's 0.5 s does but is not enough, and the bar
		// has no body yet.
		Run("contact FallBar 1.5 LightBall", "contact FallBar 0.5");
		Assert.Contains("(FallBar has no body)", Output(() => Assert.True(Host.Run("velocity FallBar 0 -3000"))));
		// Another 0.7 s brings the ball's total to 1.2 s, which starts the fall: layer 22, gravity
		// scale 98 and the collider resized.
		Run("contact FallBar 0.7");
		Assert.Equal(22, bar.layer);
		Assert.Equal(98, bar.GetComponent<Rigidbody2D>().gravityScale);
		Assert.Equal(62, bar.GetComponent<BoxCollider2D>().size.x, 3);
		// The falling bar still exists 0.1 s after being pushed down and is gone by 0.4 s.
		Run("velocity FallBar 0 -3000", "wait 0.1");
		Assert.True(bar);
		Run("wait 0.3");
		Assert.False(bar);
	}

	[Fact]
	public void MovingPieceCarriesTheBallAndTurnsBack()
	{
		Start("CHALLENGE", ("EDIT_STAGE_DATA_0", SAMPLE));
		Transform ball = Host.Find("Ball").transform, move = Host.Find("MoveObj").transform;
		float ballX = ball.position.x, moveX = move.position.x;
		// While the ball touches it, the piece moves more than 60 and the ball moves by the same
		// amount.
		Run("contact MoveObj 0.5");
		Assert.True(move.position.x - moveX > 60);
		Assert.Equal(move.position.x - moveX, ball.position.x - ballX, 2);
		Run("wait 0.5");
		float back = move.position.x;
		Run("wait 0.1");
		// After a while the piece turns back before reaching x = 512.
		Assert.True(back < 512 && move.position.x < back);
		// Stopped, it no longer carries the ball.
		Object.FindObjectOfType<EditObj_MoveObj>().isStop = true;
		Run("wait 0.1");
		float stopX = ball.position.x;
		Run("contact MoveObj 0.2");
		Assert.Equal(stopX, ball.position.x, 2);
	}

	[Fact]
	public void PistonSwingsAndItsBarFollows()
	{
		// The piston's scale changes over time within 0.3 to 1.3, and its bar stays at BarPos.
		Start("CHALLENGE", ("EDIT_STAGE_DATA_0", SAMPLE));
		Transform piston = Host.Find("Piston").transform;
		float scale = piston.localScale.x;
		Run("wait 0.3");
		Assert.NotEqual(scale, piston.localScale.x);
		Assert.InRange(piston.localScale.x, 0.3f, 1.3f);
		Assert.True(Host.Find("PistonBar").transform.position == Host.Find("BarPos").transform.position);
	}

	[Fact]
	public void SpringBoxPushesFromTheSideHitAndFlips()
	{
		Start("CHALLENGE", ("EDIT_STAGE_DATA_0", SAMPLE));
		// The ball sits above, so touching the bottom part gives no push.
		Run("contact BoxSpriteBottom 0.1");
		AssertVelocity(0, 0, "Ball");
		// Touching the top part pushes the ball up at 5.
		Run("contact BoxSprite 0.1");
		AssertVelocity(0, 5, "Ball");
		Run("velocity Ball 0 0");
		// Placed below the box, the ball is pushed down at −5, and the box turns to 180°.
		Host.Find("Ball").transform.position = new Vector3(320, 650, 0);
		Run("contact BoxSpriteBottom 0.1");
		AssertVelocity(0, -5, "Ball");
		Assert.Equal(180, Host.Find("SpringBox").transform.eulerAngles.z, 3);
	}

	[Fact]
	public void CrossTurnsWithTimeUnlessPaused()
	{
		Start("CHALLENGE", ("EDIT_STAGE_DATA_0", SAMPLE));
		Transform cross = Host.Find("Cross").transform;
		float angle = cross.eulerAngles.z;
		// The cross turns 90° in a second of play.
		Run("wait 1");
		Assert.Equal(angle + 90, cross.eulerAngles.z, 2);
		// Paused, it does not turn.
		Run("pause on", "wait 1");
		Assert.Equal(angle + 90, cross.eulerAngles.z, 2);
		Assert.True(cross.position == new Vector3(192, 280, 0));
	}

	[Fact]
	public void LightPiecesBounceBackOnlyFromDeepContacts()
	{
		Start("CHALLENGE", ("EDIT_STAGE_DATA_0", SAMPLE));
		// Contact at x = 535 leaves the downward velocity alone, while at x = 512 it turns −50
		// into +50.
		Run("velocity LightBall 0 -50", "contact LightBall 0.07 535 728");
		AssertVelocity(0, -50, "LightBall");
		Run("contact LightBall 0.07 512 728");
		AssertVelocity(0, 50, "LightBall");
		// For LightBox, a contact without Block and a Block contact at x = 530 both leave the
		// velocity unchanged.
		Run("velocity LightBox 0 -50", "contact LightBox 0.07 512 600", "contact LightBox 0.07 530 600 Block");
		AssertVelocity(0, -50, "LightBox");
		Run("contact LightBox 0.07 512 600 Block");
		// Only the Block contact at x = 512 turns it, and it comes back slightly faster: 50.5.
		AssertVelocity(0, 50.5f, "LightBox");
	}

	[Fact]
	public void SwitchEffectAndStageTakeTheStageColour()
	{
		Start("CHALLENGE", ("EDIT_STAGE_DATA_0", SAMPLE));
		// Stage colour 1 takes EFFECT_COLOR[1].
		Assert.True(Host.Find("SwitchEffect").GetComponent<ParticleSystem>().startColor == StageEditDataManager.EFFECT_COLOR[1]);
		// Adds a grey child sprite under the wall to check that recolouring skips it.
		GameObject wall = Host.Find("Wall"), grey = Scenes.Make("Grey", wall.transform, 0, 0);
		Scenes.Sprite(grey, 2).color = Color.gray;
		// Colour 2 recolours the wall and the block, but not the grey sprite; the cross takes
		// OBJ_COLOR[1].
		Run("send Stage ColorUpdate 2");
		Assert.True(wall.GetComponent<tk2dSprite>().color == new Color(24 / 255f, 1, 245 / 255f, 1));
		Assert.True(grey.GetComponent<tk2dSprite>().color == Color.gray);
		Assert.True(Host.Find("Block").GetComponent<tk2dSprite>().color == new Color(20 / 255f, 160 / 255f, 150 / 255f, 1));
		Assert.True(Host.Find("Cross").GetComponent<tk2dSprite>().color == StageEditDataManager.OBJ_COLOR[1]);
	}
}

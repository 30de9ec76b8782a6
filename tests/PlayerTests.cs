/*
 * Each test rebuilds the level, drives the board with fixed touches or with Program.At and Swipe
 * over its north and south ends, then checks position, rotation, score, state, sounds or text.
 * Frames last 0.05 s, so the 0.5 s delays set in BuildScene are 10 frames each. The turning test
 * measures rotSpeed 90 as 4.5 degrees a frame.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
	/// <summary>
	/// On the 800 × 480 screen these sit at mid-height near the right edge, near the left edge and
	/// at the centre. Middle is Began, the others are Stationary, and Play repeats the phase every
	/// frame.
	/// </summary>
	static readonly Touch right = new Touch { position = new Vector2 (780, 240), phase = TouchPhase.Stationary };
	static readonly Touch left = new Touch { position = new Vector2 (20, 240), phase = TouchPhase.Stationary };
	static readonly Touch middle = new Touch { position = new Vector2 (400, 240), phase = TouchPhase.Began };

	[Fact]
	public void TwoThumbsOnTheEndsPushTheBoardAlongItsRightAxis ()
	{
		Player player = Program.BuildScene ();
		// With no yaw, the board's right axis is world +x. Thumbs listed north then south push the
		// board more than 1 unit along +x in one frame, and the reversed order pushes it back by
		// more than 1.
		Program.Play (1, Program.At (player.north), Program.At (player.south));
		float pushedForward = player.transform.position.x;
		Program.Play (1, Program.At (player.south), Program.At (player.north));

		Assert.True (pushedForward > 1);
		Assert.True (player.transform.position.x < pushedForward - 1);
		Assert.Equal (0, player.transform.position.z, 3);
	}

	[Fact]
	public void ALoneTouchRightOfCentreTurnsTheBoardOneWayAndLeftOfCentreTheOther ()
	{
		Player player = Program.BuildScene ();
		Program.Play (5, right);
		// Five frames right give 22.5 degrees, 90 a second for 0.25 s. Ten frames left then turn
		// back 45, to -22.5, which eulerAngles reports as 337.5.
		Assert.Equal (22.5f, player.transform.eulerAngles.y, 2);
		Program.Play (10, left);
		Assert.Equal (337.5f, player.transform.eulerAngles.y, 2);
	}

	/// <summary>
	/// Both thumbs for a frame, north alone for a frame, then 3 empty frames, 0.15 s.
	/// </summary>
	static void Jump (Player player)
	{
		Program.Play (1, Program.At (player.north), Program.At (player.south));
		Program.Play (1, Program.At (player.north));
		Program.Play (3);
	}

	[Fact]
	public void LiftingOneThumbThenTheOtherWithinTheirDelaysJumps ()
	{
		Player player = Program.BuildScene ();
		Program.Play (1, Program.At (player.north), Program.At (player.south));
		// North is held alone for 11 frames, 0.55 s, longer than the 0.5 s delays, and the test
		// expects no jump and no sound.
		Program.Play (11, Program.At (player.north));
		Program.Play (3);
		Assert.Empty (AudioSource.played);
		Assert.Equal (PlayerState.stand, player.currentState);

		Jump (player);
		Assert.Equal (new[] { "Prizhok" }, AudioSource.played);
		Assert.Equal (PlayerState.jumping, player.currentState);
		Assert.True (player.transform.position.y > 0.5f);

		// Before each jump, 30 frames, 1.5 s, let the board come down; each jump adds one Prizhok,
		// six in all.
		for (int i = 0; i < 5; i++) {
			Program.Play (30);
			Jump (player);
		}
		Assert.Equal (6, AudioSource.played.Count);

		Program.Play (30);
		// Pitched 30 degrees, the board's jump is expected to give a z velocity of jumpSpeed 6
		// times up.z.
		player.transform.eulerAngles = new Vector3 (30, player.transform.eulerAngles.y, 0);
		Jump (player);
		Assert.Equal (player.jumpSpeed * player.transform.up.z, player.rigidbody.velocity.z, 3);
	}

	[Fact]
	public void ASwipeAtTheSouthEndInTheAirThenLiftingAllFingersIsAKickFlip ()
	{
		Player player = Program.BuildScene ();
		player.transform.eulerAngles = new Vector3 (0, 90, 0);
		Program.Play (1);
		Jump (player);
		// A first try in which the south finger stays down 11 frames, 0.55 s, before all fingers
		// are lifted; the test expects no trick to score.
		Program.Play (1, Program.At (player.north), Program.Swipe (player.south, -20));
		Program.Play (1, Program.At (player.south));
		Program.Play (10, Program.At (player.south));
		Program.Play (1);
		Assert.Equal (0, player.score);

		// This time every finger is lifted on the next frame. The board turns about its right
		// axis, which stays within 0.001, while up.y falls below 0.9.
		Program.Play (1, Program.At (player.north), Program.Swipe (player.south, -20));
		Vector3 right = player.transform.right;
		Program.Play (5);
		Assert.True ((player.transform.right - right).magnitude < 0.001f);
		Assert.Equal (50, player.score);
		Assert.Contains ("Kick Flip! + 50", player.message);
		Assert.Equal (new[] { "Prizhok", "bonus", "perevorot" }, AudioSource.played);
		Assert.True (player.transform.up.y < 0.9f);
	}

	[Fact]
	public void OppositeSwipesAtTheEndsInTheAirThenLiftingIsATailWeep ()
	{
		Player player = Program.BuildScene ();
		Jump (player);
		// Pitched 20 degrees. Opposite swipes of +40 and -40 px at the two ends turn the board
		// about its own up axis, which stays within 0.001, adding more than 10 degrees of yaw.
		player.transform.eulerAngles = new Vector3 (20, player.transform.eulerAngles.y, 0);
		Vector3 up = player.transform.up;
		Program.Play (1, Program.Swipe (player.north, 40), Program.Swipe (player.south, -40));
		Program.Play (5);
		Assert.True ((player.transform.up - up).magnitude < 0.001f);
		Assert.Equal (100, player.score);
		Assert.Contains ("Tail Weep! +100", player.message);
		Assert.Equal (new[] { "Prizhok", "bonus", "Povorot" }, AudioSource.played);
		Assert.True (player.transform.eulerAngles.y > 10);
	}

	[Fact]
	public void ASecondTapWithinTheDoubleTapDelayStopsTheBoard ()
	{
		Player player = Program.BuildScene ();
		player.isStopEnable = true;
		player.rigidbody.velocity = new Vector3 (5, 0, 0);
		// The gaps between Began taps are 21 frames (1.05 s), 14 frames (0.7 s) and 2 frames (0.1
		// s). Only the last is inside doubleTapDelay 0.5 s, and only it zeroes the velocity.
		Program.Play (1, middle);
		Program.Play (20);
		Program.Play (1, middle);
		Assert.Equal (5, player.rigidbody.velocity.x);
		Program.Play (12, new Touch { position = middle.position, phase = TouchPhase.Stationary });
		Program.Play (1);
		Program.Play (1, middle);
		Assert.Equal (5, player.rigidbody.velocity.x);
		Program.Play (1);
		Program.Play (1, middle);
		Assert.Equal (Vector3.zero, player.rigidbody.velocity);
	}

	[Fact]
	public void ABoardUpsideDownOnTheGroundForTheWastedDelayIsSetUpright ()
	{
		Player player = Program.BuildScene ();
		player.transform.eulerAngles = new Vector3 (0, 0, 180);
		// The board is upside down for 10 frames, upright for 15, then upside down for 21 frames,
		// 1.05 s, with no padenie and still resting at y 0.1. Two frames later it is set upright
		// and lifted above 2.9.
		Program.Play (10);
		player.transform.eulerAngles = Vector3.zero;
		Program.Play (15);
		player.transform.eulerAngles = new Vector3 (0, 0, 180);
		Program.Play (21);
		Assert.Empty (AudioSource.played);
		Assert.Equal (0.1f, player.transform.position.y, 3);

		Program.Play (2);
		Assert.Equal (new[] { "padenie" }, AudioSource.played);
		Assert.Equal (1, player.transform.up.y, 3);
		Assert.True (player.transform.position.y > 2.9f);
	}

	[Fact]
	public void AtTheLevelTimerTheInterfaceTurnsLoose ()
	{
		Player player = Program.BuildScene ();
		// LevelTimer 0.5 s is 10 frames: the interface is still Game after 9 frames and Loose
		// after 11.
		player.LevelTimer = 0.5f;
		Program.Play (9);
		Assert.Equal (InterfaceMode.Game, UserInterface.Instance.Mode);
		Program.Play (2);
		Assert.Equal (InterfaceMode.Loose, UserInterface.Instance.Mode);
		Assert.True (Scene.Shows ("Loose"));
	}

	[Fact]
	public void TheScreenShowsScoreAndMessageKeepsFiveLinesAndClearsAfterTheMessageDelay ()
	{
		Player player = Program.BuildScene ();
		player.score = 150;
		// Six lines are cut to the last five, dropping "a". With messageDelay 3 s, 60 frames, the
		// message is still there after 59 frames in all and empty after 62.
		player.message = "a \nb \nc \nd \ne \nf \n";
		Program.Play (2);
		Assert.True (Scene.Shows ("Score: 150"));
		Assert.True (Scene.Shows (player.message));
		Assert.DoesNotContain ("a", player.message);
		Assert.EndsWith ("e \nf \n", player.message);
		Program.Play (57);
		Assert.NotEmpty (player.message);
		Program.Play (3);
		Assert.Empty (player.message);
	}

	[Fact]
	public void TheTextureNumberPicksTheBoardsMaterial ()
	{
		Player player = Program.BuildScene ();
		// Set after BuildScene but before the first frame, the static still decides the material.
		Player.textureNumer = 2;
		Program.Play (1);
		Assert.Same (player.mats [2], player.rend.material);
	}
}

/*
 * Each test rebuilds the level with Program.BuildScene, which empties Host first. It then places
 * the board by hand beside the rail, an item or nothing, plays frames with Program.Play, and
 * checks what Player, Host.scene, GUI.drawn and AudioSource.played hold afterwards. At 0.05 s a
 * frame, 20 frames make one second.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void OnTheRailTheBoardSlidesAndScoresWhileTrubaLoopsUntilItLeaves ()
	{
		Player player = Program.BuildScene ();
		// The rail's box spans x 100 to 130 and z -3 to 0. The board at z 0 spans z -0.5 to 0.5,
		// so it overlaps the rail from -0.5 to 0.
		player.transform.position = new Vector3 (105, 0.1f, 0);
		Program.Play (10);
		Assert.Equal (PlayerState.border, player.currentState);
		Assert.True (player.rigidbody.isKinematic);
		Assert.Equal ("Rampage! \n", player.message);
		// Ten frames are 0.5 s, and the score of 10 is borderScore 20 a second over that time.
		Assert.Equal (107, player.transform.position.x, 3);
		Assert.Equal (10, player.score, 3);
		// Truba is recorded once, because PlayLoopSound restarts the loop only when it has stopped
		// or holds another clip.
		Assert.Equal (new[] { "Truba" }, AudioSource.played);
		Assert.Equal ("Truba", Program.Looping ());

		Program.Play (130);
		Assert.Equal (PlayerState.stand, player.currentState);
		Assert.False (player.rigidbody.isKinematic);
		Assert.Empty (Program.Looping ());
	}

	[Fact]
	public void LeavingTheTerminatorGivesTheBoardBackToPhysicsOnTheRail ()
	{
		Player player = Program.BuildScene ();
		// Rotation aside, the board's box stays 4 long along x, so at 128 it spans x 126 to 130
		// and overlaps the RailEnd box at 129.5 to 130.5. Sliding toward smaller x takes it out.
		player.transform.position = new Vector3 (128, 0.1f, 0);
		player.transform.eulerAngles = new Vector3 (0, 90, 0);
		Program.Play (3);
		Assert.Equal (PlayerState.border, player.currentState);
		Assert.True (player.transform.position.x < 128);

		Program.Play (3);
		Assert.Equal (PlayerState.stand, player.currentState);
		Assert.False (player.rigidbody.isKinematic);
		Assert.True (player.transform.position.x > 126);
	}

	[Fact]
	public void EachItemTouchedIsCountedDestroyedAndExplodedAndAllOfThemWin ()
	{
		Player player = Program.BuildScene ();
		Program.Play (1);
		Assert.True (Scene.Shows ("0/2"));
		// At x 148 the board spans 146 to 150 and, at z -1.5, overlaps the first item's box at
		// 149.5 to 150.5. The explosion appears at the item's own position.
		player.transform.position = new Vector3 (148, 0.1f, -1.5f);
		Program.Play (1);
		Assert.True (Scene.Shows ("1/2"));
		Assert.Single (GameObject.FindGameObjectsWithTag ("Item"));
		Assert.Equal (new Vector3 (150, 0.5f, -1.5f), Host.scene.Single (o => o.name == "Explosion(Clone)").transform.position);
		Assert.Equal (InterfaceMode.Game, UserInterface.Instance.Mode);

		player.transform.position = new Vector3 (168, 0.1f, -1.5f);
		Program.Play (2);
		Assert.True (Scene.Shows ("2/2"));
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Item"));
		Assert.Equal (InterfaceMode.Win, UserInterface.Instance.Mode);
		Assert.True (Scene.Shows ("Win"));
	}

	[Fact]
	public void TheBlackOverlayFadesAndIsGoneAfterThreeSeconds ()
	{
		Program.BuildScene ();
		Program.Play (1);
		KeyValuePair<Rect, object> overlay = GUI.drawn.Single (d => d.Value is Texture2D);
		Assert.Equal (Interface.FullScreen, overlay.Key);
		float start = ((Texture2D)overlay.Value).GetPixel (0, 0).a;
		Program.Play (5);
		Assert.True (((Texture2D)overlay.Value).GetPixel (0, 0).a < start);
		Assert.Contains (GUI.drawn, d => d.Value == overlay.Value);
		// The overlay is the one Texture2D drawn; after 62 frames, 3.1 s, it is no longer drawn.
		Program.Play (56);
		Assert.DoesNotContain (GUI.drawn, d => d.Value is Texture2D);
	}

	[Fact]
	public void AnExplosionIsGoneOnceItsLifeTimeHasPassed ()
	{
		Program.BuildScene ();
		// The clone carries the prefab's LifetimeDestroyer with LifeTime 1 s, which is 20 frames.
		// It is still there after 18 frames and gone by 22.
		Object explosion = Object.Instantiate (Scene.Find<Collectioner> ().Explosion, Vector3.zero, Quaternion.identity);
		Program.Play (18);
		Assert.Contains (explosion, Host.scene);
		Program.Play (4);
		Assert.DoesNotContain (explosion, Host.scene);
	}
}

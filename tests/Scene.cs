using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// A level as the host builds it: a camera looking down, a ground box, the interface, the sounds and
/// a board whose right axis runs along world x, north end at +x.
/// </summary>
static class Scene
{
	public static Player Board ()
	{
		Host.LoadLevel (0);
		GameObject camera = new GameObject ("Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera> ();
		camera.transform.position = new Vector3 (0, 5, 0);
		camera.transform.eulerAngles = new Vector3 (90, 0, 0);
		GameObject ground = new GameObject ("Ground");
		ground.AddComponent<BoxCollider> ().size = new Vector3 (100, 1, 100);
		ground.transform.position = new Vector3 (0, -0.5f, 0);
		new GameObject ("Interface").AddComponent<UserInterface> ();
		SoundPlayer sound = new GameObject ("Sound").AddComponent<SoundPlayer> ();
		sound.clips = new AudioClip[6];
		string[] names = { "Prizhok", "bonus", "perevorot", "Povorot", "padenie", "Truba" };
		for (int i = 0; i < names.Length; i++)
			sound.clips [i] = new AudioClip { name = names [i] };

		GameObject board = new GameObject ("Board") { tag = "Player" };
		board.transform.position = new Vector3 (0, 0.1f, 0);
		board.AddComponent<Rigidbody> ();
		board.AddComponent<BoxCollider> ().size = new Vector3 (4, 0.2f, 1);
		Player player = board.AddComponent<Player> ();
		player.rend = board.AddComponent<Renderer> ();
		player.mats = new[] { new Material { name = "first" }, new Material { name = "second" }, new Material { name = "third" } };
		player.north = End (board, "North", 2);
		player.south = End (board, "South", -2);
		player.messageDelay = 3;
		player.doubleTapDelay = 0.5f;
		player.jumpFirstTouchDelay = 0.5f;
		player.jumpSecondTouchDelay = 0.5f;
		player.jumpSpeed = 5;
		player.rotSpeed = 90;
		player.maxVelocityMagnitude = 20;
		player.jumpTestRayDistance = 0.5f;
		player.LevelTimer = 100;
		player.wastedDelay = 1;
		player.borderSpeed = 1;
		player.borderScore = 10;
		player.isRotWhenJumpEnabled = false;
		return player;
	}

	static Transform End (GameObject board, string name, float x)
	{
		Transform end = new GameObject (name).transform;
		end.parent = board.transform;
		end.localPosition = new Vector3 (x, 0, 0);
		return end;
	}

	/// <summary>A finger on the screen over a point of the world.</summary>
	public static Touch At (Vector3 world, TouchPhase phase = TouchPhase.Stationary)
	{
		return new Touch { position = Camera.main.WorldToScreenPoint (world), phase = phase };
	}

	public static void Run (int frames, params Touch[] touches)
	{
		for (int i = 0; i < frames; i++) {
			Input.touches = touches;
			Host.Frame (0.02f);
		}
	}
}

/*
 * Builds one level through BuildScene, then steps it frame by frame with scripted touches and
 * prints a snapshot after each step. Play stores the touches in Input.touches before every 0.05 s
 * Host.Frame, so the scene's scripts read them during that frame. At and Swipe turn points on the
 * board into screen pixels through Camera.main, which needs the MainCamera object that BuildScene
 * makes. Print reads Player.instance, GUI.drawn, AudioSource.played and Host.scene, and clears
 * AudioSource.played, so each snapshot lists only the sounds since the one before. The tests reuse
 * BuildScene, Play, At, Swipe and Looping.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does Unity's part for one scene. It builds the scene with its inspector values, then
/// plays a fixed run of touches on the board's ends and prints what the screen shows.
/// </summary>
public static class Program
{
	/// <summary>
	/// Seconds per frame: Play (40) is 2 s of level time and Play (10) is 0.5 s.
	/// </summary>
	public const float FrameTime = 0.05f;

	static void Main ()
	{
		Player player = BuildScene ();
		// This empty frame sends Start to every behaviour BuildScene added and runs OnGUI, before
		// ShowPreview is called and Print reads the screen.
		Play (1);
		player.GetComponent<SplineMove> ().ShowPreview ();
		Print ("start, skin " + player.rend.material.name);
		// Both thumbs rest on the board's ends for one frame; PlayerTests expects this to push the
		// board along its right axis.
		Play (1, At (player.north), At (player.south));
		Play (40);
		Print ("push off");
		// A lone finger at the top right, (780, 460) on the 800 × 480 screen. PlayerTests expects
		// 22.5 degrees of turn from 5 such frames, so these 10 give 45.
		Play (10, new Touch { position = new Vector2 (Screen.width - 20, Screen.height - 20), phase = TouchPhase.Stationary });
		Print ("steer right");
		// One frame more to the left: the lone north thumb of the jump gesture turns it right again.
		Play (11, new Touch { position = new Vector2 (20, Screen.height - 20), phase = TouchPhase.Stationary });
		Print ("steer left");
		// The jump gesture: both thumbs, then north alone for one frame, then none, well inside
		// the 0.5 s jumpFirstTouchDelay and jumpSecondTouchDelay.
		Play (1, At (player.north), At (player.south));
		Play (1, At (player.north));
		Play (1);
		Print ("jump gesture");
		Play (2);
		// In the air, north is held while south has swiped 20 px left, then every finger is
		// lifted; PlayerTests expects this order to score a Kick Flip.
		Play (1, At (player.north), Swipe (player.south, -20));
		Play (1);
		Print ("kick flip");
		// 30 frames, 1.5 s, for the board to come down.
		Play (30);
		Print ("landed");
		// Pushes, each followed by 10 coasting frames, until the board is on the rail; the cap of
		// 10 tries lets Main go on if it never gets there.
		for (int i = 0; i < 10 && player.currentState != PlayerState.border; i++) {
			Play (1, At (player.north), At (player.south));
			Play (10);
		}
		Play (5);
		Print ("on the rail");
		// Single frames, so the next Print comes on the first frame the board is no longer on the
		// rail.
		while (player.currentState == PlayerState.border)
			Play (1);
		Print ("off the rail");
		// The same pushes toward the items at x 150 and 170, stopping early once the interface
		// shows Win; a snapshot follows every try.
		for (int i = 0; i < 10 && UserInterface.Instance.Mode != InterfaceMode.Win; i++) {
			Play (1, At (player.north), At (player.south));
			Play (10);
			Print ("push on to the items");
		}
		Play (25);
		Print ("half a second later");
	}

	/// <summary>
	/// The level: a camera riding above the board's shadow, the ground, the board, two items and a
	/// rail on its way, water, a spinning item, an orbiting target, an arc to it, and the interface.
	/// </summary>
	public static Player BuildScene ()
	{
		// LoadLevel empties Host.scene and the notes left by an earlier build, so the tests can
		// call BuildScene again. It must come first, because every new GameObject below joins the
		// scene.
		Host.LoadLevel (1);
		// At and Interface's sizes read these; the screen centre is (400, 240).
		Screen.width = 800;
		Screen.height = 480;
		// Centred at y -0.5 with height 1, the ground's top is y 0. The board, centred at 0.1 with
		// height 0.2, starts resting on it.
		Box ("Ground", new Vector3 (0, -0.5f, 0), new Vector3 (1000, 1, 1000));
		new GameObject ("Interface").AddComponent<UserInterface> ();
		new GameObject ("Fade").AddComponent<FadeIn> ();
		SoundPlayer sound = new GameObject ("Sound").AddComponent<SoundPlayer> ();
		// SoundPlayer finds clips by these names and gives null for any other; these are the names
		// that AudioSource.played records.
		sound.clips = new[] { "Prizhok", "bonus", "perevorot", "Povorot", "padenie", "Truba" }.Select (n => new AudioClip { name = n }).ToArray ();

		// The board is 4 long along x, so the North and South children at local x +2 and -2 are
		// its tips, where At puts the thumbs.
		GameObject board = Box ("Board", new Vector3 (0, 0.1f, 0), new Vector3 (4, 0.2f, 1));
		board.tag = "Player";
		board.AddComponent<Rigidbody> ();
		// A static that outlives a build. PlayerTests changes it after BuildScene and before the
		// first frame and still gets the matching mats entry.
		Player.textureNumer = 1;
		Player player = board.AddComponent<Player> ();
		player.rend = board.AddComponent<Renderer> ();
		player.mats = new[] { new Material { name = "first" }, new Material { name = "second" }, new Material { name = "third" } };
		player.north = Child ("North", board.transform, new Vector3 (2, 0, 0));
		player.south = Child ("South", board.transform, new Vector3 (-2, 0, 0));
		// Times are in seconds. At 0.05 s a frame, messageDelay 3 is 60 frames, each 0.5 s delay
		// is 10 frames, wastedDelay 1 is 20 frames and LevelTimer 120 is 2400 frames.
		player.messageDelay = 3;
		player.doubleTapDelay = 0.5f;
		player.jumpFirstTouchDelay = 0.5f;
		player.jumpSecondTouchDelay = 0.5f;
		player.jumpSpeed = 6;
		player.rotSpeed = 90;
		player.maxVelocityMagnitude = 20;
		player.jumpTestRayDistance = 0.5f;
		player.LevelTimer = 120;
		player.wastedDelay = 1;
		player.borderSpeed = 2;
		// LevelTests expects a score of 10 after 10 frames, 0.5 s, on the rail: 20 a second.
		player.borderScore = 20;
		player.isRotWhenJumpEnabled = false;

		Collectioner collectioner = board.AddComponent<Collectioner> ();
		collectioner.ObjectTag = "Item";
		collectioner.ShowInfo = true;
		// Prefab keeps the explosion out of the frame loop. The LifetimeDestroyer added here comes
		// along with each clone, and LevelTests expects the clone gone after about 1 s.
		collectioner.Explosion = Host.Prefab ("Explosion");
		collectioner.Explosion.AddComponent<LifetimeDestroyer> ().LifeTime = 1;

		GameObject shadow = new GameObject ("Shadow");
		shadow.AddComponent<ShadowProjectorFollow> ().target = board.transform;
		GameObject camera = Child ("Camera", shadow.transform, new Vector3 (0, 5, 0)).gameObject;
		camera.tag = "MainCamera";
		// Pitched 90 degrees, the camera looks straight down, so screen right is world +x and
		// screen up is world +z. The focal length is 240 / tan 30° ≈ 415.7 px, so a point 2 units
		// along +x and 5 below the camera lands at about x = 400 + 2 / 5 × 415.7 ≈ 566.
		camera.transform.localRotation = Quaternion.Euler (new Vector3 (90, 0, 0));
		camera.AddComponent<Camera> ();

		// Items centred at z -1.5 span z -2 to -1, which a board at z 0, spanning -0.5 to 0.5,
		// does not overlap. LevelTests moves the board to z -1.5 to collect them.
		Box ("Item", new Vector3 (150, 0.5f, -1.5f), new Vector3 (1, 1, 1)).tag = "Item";
		GameObject spinning = Box ("Item", new Vector3 (170, 0.5f, -1.5f), new Vector3 (1, 1, 1));
		spinning.tag = "Item";
		spinning.AddComponent<RotatorScript> ().Speed = 90;
		// The yaw of 90 leaves the BoxCollider's box unchanged, since its min and max ignore
		// rotation. It spans x 100 to 130, y 0 to 0.5 and z -3 to 0, as a trigger that the
		// solid-box landing passes through.
		GameObject rail = Box ("Rail", new Vector3 (115, 0.25f, -1.5f), new Vector3 (30, 0.5f, 3));
		rail.transform.eulerAngles = new Vector3 (0, 90, 0);
		rail.GetComponent<BoxCollider> ().isTrigger = true;
		rail.AddComponent<Border> ();
		// Its box spans x 129.5 to 130.5, straddling the rail's end at 130.
		GameObject railEnd = Box ("RailEnd", new Vector3 (130, 0.25f, -1.5f), new Vector3 (1, 0.5f, 3));
		railEnd.GetComponent<BoxCollider> ().isTrigger = true;
		railEnd.AddComponent<Terminator> ();

		GameObject water = new GameObject ("Water");
		water.AddComponent<Renderer> ().material = new Material { name = "water" };
		water.AddComponent<WaterSimpleScript> ().offestValue = new Vector2 (0.01f, 0);

		GameObject target = new GameObject ("Target");
		target.transform.position = new Vector3 (10, 0, 0);
		RotateAroundScript orbit = target.AddComponent<RotateAroundScript> ();
		orbit.RotatePoint = board.transform;
		orbit.Speed = 45;
		SplineMove spline = board.AddComponent<SplineMove> ();
		spline.start = board.transform;
		spline.target = target.transform;
		spline.SpheresCount = 10;
		spline.spherePrefab = Host.Prefab ("Sphere");
		return player;
	}

	/// <summary>
	/// The box is centred on position with size as its full extents, so half the size lies each
	/// way.
	/// </summary>
	static GameObject Box (string name, Vector3 position, Vector3 size)
	{
		GameObject box = new GameObject (name);
		box.transform.position = position;
		box.AddComponent<BoxCollider> ().size = size;
		return box;
	}

	static Transform Child (string name, Transform parent, Vector3 localPosition)
	{
		Transform child = new GameObject (name).transform;
		child.parent = parent;
		child.localPosition = localPosition;
		return child;
	}

	/// <summary>A finger on the screen over a point of the world.</summary>
	public static Touch At (Transform point, TouchPhase phase = TouchPhase.Stationary)
	{
		// The Vector3 from WorldToScreenPoint becomes a Vector2 by dropping z, the depth along the
		// view.
		return new Touch { position = Camera.main.WorldToScreenPoint (point.position), phase = phase };
	}

	/// <summary>A finger over a point of the world that has moved dx pixels across the screen.</summary>
	public static Touch Swipe (Transform point, float dx)
	{
		// The finger is reported already at its end point, dx pixels across from the point, with
		// deltaPosition giving the move. For example, Swipe (south, -20) sits 20 px left of the
		// south end.
		Touch touch = At (point, TouchPhase.Moved);
		touch.position += new Vector2 (dx, 0);
		touch.deltaPosition = new Vector2 (dx, 0);
		return touch;
	}

	/// <summary>Holds the same fingers on the screen for a number of frames.</summary>
	public static void Play (int frames, params Touch[] touches)
	{
		// The same touches, phase included, are given to every frame, so a Began touch held for
		// several frames begins again each frame. Single-frame calls model taps, and zero frames
		// does nothing.
		for (int i = 0; i < frames; i++) {
			Input.touches = touches;
			Host.Frame (FrameTime);
		}
	}

	static void Print (string step)
	{
		Player player = Player.instance;
		Console.WriteLine ("== {0} at {1:0.00} s", step, Time.timeSinceLevelLoad);
		Console.WriteLine ("   board: {0} at {1}, score {2}", player.currentState, player.transform.position, player.score);
		// Strings are quoted with line breaks shown as "/"; any other drawn value is cast to
		// Texture2D and shown as the alpha of its pixel (0, 0).
		Console.WriteLine ("   screen: {0}", string.Join (" | ", GUI.drawn.Select (d => d.Value is string ? "\"" + ((string)d.Value).Replace ("\n", "/") + "\"" : "overlay alpha " + ((Texture2D)d.Value).GetPixel (0, 0).a.ToString ("0.00"))));
		Console.WriteLine ("   sounds: {0}; looping: {1}", string.Join (", ", AudioSource.played), Looping ());
		// Clearing here makes the next snapshot list only sounds started after this one.
		AudioSource.played.Clear ();
		// Indexing needs at least one Sphere(Clone) in the scene; with 10 spheres the arc is shown
		// at spheres 0, 5 and 9, in the order they joined Host.scene.
		Transform[] spheres = Spheres ();
		Console.WriteLine ("   world: explosions {0}, water offset {1:0.00}, spinning item yaw {2}, orbiting target at {3}, preview arc {4} .. {5} .. {6}",
			Host.scene.Count (o => o.name == "Explosion(Clone)"), Find ("Water").GetComponent<Renderer> ().material.mainTextureOffset.x,
			string.Join ("", GameObject.FindGameObjectsWithTag ("Item").Where (o => o.GetComponent<RotatorScript> () != null).Select (o => o.transform.eulerAngles.y.ToString ("0"))),
			Find ("Target").transform.position, spheres [0].position, spheres [spheres.Length / 2].position, spheres [spheres.Length - 1].position);
	}

	/// <summary>The clips that sound on and on.</summary>
	public static string Looping ()
	{
		// SoundPlayer's LateUpdate stops its loop on any frame without PlayLoopSound, so a name
		// here means the loop was asked for in the last frame.
		return string.Join (", ", Host.scene.SelectMany (o => o.components.OfType<AudioSource> ()).Where (a => a.loop && a.isPlaying).Select (a => a.clip.name));
	}

	/// <summary>The spheres of the arc's preview.</summary>
	public static Transform[] Spheres ()
	{
		return Host.scene.Where (o => o.name == "Sphere(Clone)").Select (o => o.transform).ToArray ();
	}

	static GameObject Find (string name)
	{
		// First throws when no object has that name; BuildScene makes one Water and one Target per
		// build.
		return Host.scene.First (o => o.name == name);
	}
}

/*
 * Each test builds the example scene with Program.BuildScene, advances it with Program.Play for a
 * given number of steps, and checks transforms, curve points or material values read back through
 * Scene.Find. The scene is static host state, so the tests run one at a time, as the assembly
 * attribute above enforces.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScriptTests
{
	[Fact]
	public void RandomFactoryGetsWithinRangeAndPicksFromItsObjects ()
	{
		GameObject[] objects = { new GameObject ("a"), new GameObject ("b"), new GameObject ("c") };
		RandomFactory factory = new RandomFactory { Objects = objects };
		// Get returns null outside 0..Length-1, so -1 and 3 both miss.
		Assert.Same (objects [2], factory.Get (2));
		Assert.Null (factory.Get (-1));
		Assert.Null (factory.Get (3));
		// Twenty draws make a stray pick outside the array likely to show up.
		for (int i = 0; i < 20; i++) {
			Assert.Contains (factory.GetRandom (), objects);
			Assert.Contains (objects.Rnd (), objects);
			// With "a" filtered out, Rnd may only return b or c.
			Assert.Contains (objects.Where (o => o.name != "a").Rnd (), objects.Skip (1));
		}
		Assert.Null (new RandomFactory { Objects = new GameObject[0] }.GetRandom ());
	}

	[Fact]
	public void TheTargetOrbitsItsPointAtSpeedDegreesASecond ()
	{
		Program.BuildScene ();
		Program.Play (20);
		Vector3 target = Scene.Find<RotateAroundScript> ().transform.position;
		// 7.071 is 10·√½, a point at radius 10 halfway between the x and z axes.
		Assert.Equal (7.071f, target.x, 2);
		Assert.Equal (-7.071f, target.z, 2);
	}

	[Fact]
	public void TheRotatorSpinsAboutItsPositionOrAboutItsBoundsCentre ()
	{
		Program.BuildScene ();
		GameObject offCentre = new GameObject ("OffCentre");
		// The bounds centre sits at x=1 while the transform stays at the origin.
		offCentre.AddComponent<Renderer> ().meshCenter = new Vector3 (1, 0, 0);
		RotatorScript boundsCentred = offCentre.AddComponent<RotatorScript> ();
		boundsCentred.BoundsCenterMode = true;
		boundsCentred.Speed = 90;
		Transform item = Scene.Find<RotatorScript> ().transform;
		Program.Play (20);

		Assert.Equal (90, item.eulerAngles.y, 2);
		Assert.Equal (new Vector3 (170, 0.5f, -1.5f), item.position);
		Assert.Equal (90, offCentre.transform.eulerAngles.y, 2);
		// Turning the origin 90° about (1,0,0) takes offset (-1,0,0) to (0,0,1), giving position
		// (1,0,1).
		Assert.Equal (1, offCentre.transform.position.x, 3);
		Assert.Equal (1, offCentre.transform.position.z, 3);
		Assert.Equal (1, offCentre.GetComponent<Renderer> ().bounds.center.x, 3);
	}

	[Fact]
	public void TheShadowFollowsTheBoardsPositionAndYawAndKeepsItsPitchAndRoll ()
	{
		Player player = Program.BuildScene ();
		Transform shadow = Scene.Find<ShadowProjectorFollow> ().transform;
		// Pitch 10 and roll 5 are set first to show the follower keeps them, while the board's
		// pitch of 20 is not copied.
		shadow.eulerAngles = new Vector3 (10, 0, 5);
		player.transform.eulerAngles = new Vector3 (20, 30, 0);
		Program.Play (3);
		Assert.Equal (player.transform.position, shadow.position);
		Assert.Equal (10, shadow.eulerAngles.x, 2);
		Assert.Equal (30, shadow.eulerAngles.y, 2);
		Assert.Equal (5, shadow.eulerAngles.z, 2);
	}

	[Fact]
	public void TheArcRunsFromStartToTargetAndThePreviewLiesOnIt ()
	{
		Player player = Program.BuildScene ();
		Application.loadedLevel = 5;
		Scene.Find<RotateAroundScript> ().Speed = 0;
		SplineMove spline = player.GetComponent<SplineMove> ();
		Program.Play (1);
		Assert.Equal (player.transform.position, spline.curve.GetPoint (0));
		Assert.Equal (new Vector3 (10, 0, 0), spline.curve.GetPoint (1));
		Assert.Equal (5, spline.curve.b.x, 3);
		Assert.Equal (5.05f, spline.curve.b.y, 3);

		spline.ShowPreview ();
		Program.Play (1);
		Transform[] spheres = Program.Spheres ();
		// Sphere i sits at t=i/40, so index 20 is t=0.5.
		Assert.Equal (40, spheres.Length);
		Assert.Equal (spline.curve.GetPoint (0.5f), spheres [20].position);

		// The same sphere array is checked again, so the preview repositions its spheres rather
		// than rebuilding them.
		spline.target.position = new Vector3 (20, 0, 10);
		Program.Play (1);
		Assert.Equal (new Vector3 (20, 0, 10), spline.curve.GetPoint (1));
		Assert.Equal (spline.curve.GetPoint (0.5f), spheres [20].position);

		spline.HidePreview ();
		Assert.All (spheres, s => Assert.Equal (new Vector3 (-9999, -9999, -9999), s.position));
	}

	[Fact]
	public void TheWaterOffsetGrowsEachFixedStep ()
	{
		Program.BuildScene ();
		Program.Play (10);
		// Ten steps reaching 0.1 fits 0.01 per step from zero.
		Assert.Equal (0.1f, Scene.Find<WaterSimpleScript> ().renderer.material.mainTextureOffset.x, 4);
	}
}

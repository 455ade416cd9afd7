/*
 * Checks the props of level 6 by loading the level, clicking buttons or moving objects, and then
 * reading positions, rotations, active flags, animations and sprite alphas. Expected movement is
 * written in terms of Engine.FrameTime, so a speed s shows up as s * FrameTime after one frame.
 * Reach puts a mover onto a waypoint's z and runs two frames, so the trigger there fires and the
 * handoff to the next waypoint can be seen. Load lets a test change the screen size or preferences
 * before level 6 starts, which Game.Load does not allow.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// J25 to J32: the farm props of level 6.
public class FarmTests
{
	/// <summary>
	/// Looking the object up through Transform works for any named object, whatever other
	/// components it has.
	/// </summary>
	static GameObject Obj(string name) { return Game.Find<Transform>(name).gameObject; }

	static float Alpha(string name) { return Game.Find<SpriteRenderer>(name).color.a; }

	// Level 6 as the Player loads it, with something set before the load.
	static void Load(Action before)
	{
		Engine.Reset();
		Levels.Register();
		before();
		Engine.Load(6);
		Engine.Frame();
	}

	// Puts the walker at z and runs frames until the trigger there has been met.
	static void Reach(string name, float z)
	{
		// The mover keeps its y, and x is set to 0, so only z decides which trigger it meets.
		Obj(name).transform.position = new Vector3(0, Obj(name).transform.position.y, z);
		Engine.Frame();
		// The mover advances on both frames: the cart test expects 139.5 + 2 * 1.7 * FrameTime
		// afterwards.
		Engine.Frame();
	}

	[Fact]
	public void CameraButtonTogglesTheInsideCameraAndHillButtonTiltsThePivot()
	{
		Game.Load(6);
		Engine.Frame();
		// The button at (740, 60) toggles InsideCamera, and the one at (740, 140) tilts the pivot
		// and shows the water.
		Game.Click(740, 60);
		Assert.True(Obj("InsideCamera").activeSelf);
		Game.Click(740, 60);
		Assert.False(Obj("InsideCamera").activeSelf);
		Game.Click(740, 140);
		Engine.Run(0.5f);
		Assert.Equal(356f, Obj("pivot").transform.eulerAngles.x, 1);
		Assert.Equal(30f, Obj("pivot").transform.eulerAngles.y, 1);
		Assert.True(Obj("WaterFall").activeSelf && Obj("WaterSplash").activeSelf);
		Assert.True(Game.Find<Animation>("roller").enabled);
		Assert.False(Game.Find<Rigidbody>("Farm").isKinematic);
	}

	[Fact]
	public void SecondHillPressHidesTheWaterAgain()
	{
		Game.Load(6);
		Engine.Frame();
		Game.Click(740, 140);
		Game.Click(740, 140);
		Assert.False(Obj("WaterFall").activeSelf || Obj("WaterSplash").activeSelf);
	}

	[Fact]
	public void HorseRunsToItsWaypointWhichHandsOnToTheNext()
	{
		Game.Load(6);
		Engine.Frame();
		// After one frame from z 0, the horse has moved 1.5 * FrameTime, which is its running
		// speed.
		Assert.Equal(1.5f * Engine.FrameTime, Obj("Horse").transform.position.z, 4);
		Reach("Horse", 139.5f);
		Assert.False(Obj("HorseWaypoint0").activeSelf);
		Assert.True(Obj("HorseWaypoint1").activeSelf);
	}

	[Fact]
	public void HorseIdlesFiveSecondsAtWaypointOneThenWalks()
	{
		Game.Load(6);
		Engine.Frame();
		Reach("Horse", 139.5f);
		Assert.Equal("Horse_Idle", Game.Find<Animation>("Horse").playing);
		float z = Obj("Horse").transform.position.z;
		// The horse holds its z through 4.9 s of idling. By 5.1 s it walks, covering about 0.55
		// per second.
		Engine.Run(4.9f);
		Assert.Equal(z, Obj("Horse").transform.position.z);
		Engine.Run(0.2f);
		Assert.Equal("Horse_Walk", Game.Find<Animation>("Horse").playing);
		z = Obj("Horse").transform.position.z;
		Engine.Run(1f);
		Assert.Equal(0.55f, Obj("Horse").transform.position.z - z, 2);
	}

	[Fact]
	public void HorseRunsAgainAfterTheWrap()
	{
		Game.Load(6);
		Engine.Frame();
		Reach("Horse", 139.5f);
		Engine.Run(5.1f);
		// Reaching z 290 and then 440 takes the horse past the later waypoints. The last one turns
		// HorseWaypoint0 back on, and the horse runs at 1.5 again.
		Reach("Horse", 290);
		Reach("Horse", 440);
		Assert.True(Obj("HorseWaypoint0").activeSelf);
		Assert.Equal("Horse_Run", Game.Find<Animation>("Horse").playing);
		Vector3 at = Obj("Horse").transform.position;
		Engine.Frame();
		Assert.Equal(1.5f * Engine.FrameTime, (Obj("Horse").transform.position - at).magnitude, 4);
	}

	[Fact]
	public void CartRunsThroughItsWaypointsAndTurnsItsTyres()
	{
		Game.Load(6);
		Engine.Frame();
		Assert.Equal(1.7f * Engine.FrameTime, Obj("Cart").transform.position.z, 4);
		// In one frame the first tyre turns 7 degrees about x.
		Assert.Equal(7f, Obj("CartTyre0").transform.localRotation.eulerAngles.x, 1);
		Reach("Cart", 139.5f);
		Assert.False(Obj("CartWaypoint0").activeSelf);
		Assert.True(Obj("CartWaypoint1").activeSelf);
		Assert.Equal(139.5f + 2 * 1.7f * Engine.FrameTime, Obj("Cart").transform.position.z, 4);
	}

	[Fact]
	public void HorseDriveMovesForwardAndWindFanTurns()
	{
		Game.Load(6);
		Engine.Frame();
		Assert.Equal(0.55f * Engine.FrameTime, Obj("HorseDrive").transform.position.z, 4);
		Assert.Equal(355f, Obj("WindFan").transform.eulerAngles.x, 1);
	}

	[Fact]
	public void HurdlesFollowTheTruckInHierarchyAndPathsTheAmbulance()
	{
		Game.Load(6);
		Engine.Frame();
		Assert.False(Obj("hurdle0").activeSelf || Obj("hurdle1").activeSelf);
		Assert.True(Obj("path0").activeSelf && Obj("path1").activeSelf);
		// With Garage active and Ambulance inactive, the hurdles come on and the paths go off.
		Obj("Garage").SetActive(true);
		Obj("Ambulance").SetActive(false);
		Engine.Frame();
		Assert.True(Obj("hurdle0").activeSelf && Obj("hurdle1").activeSelf);
		Assert.False(Obj("path0").activeSelf || Obj("path1").activeSelf);
	}

	// The menu text ping-pongs back to 1; the arrow's loop, asked anew each frame, stays at 0.5.
	[Fact]
	public void MenuTextPingPongsWhileTheArrowLoopsTowardHalf()
	{
		Game.Load(6);
		Engine.Run(0.5f);
		Assert.Equal(0.2f, Alpha("MenuText"), 1);
		Engine.Run(0.5f);
		Assert.Equal(1f, Alpha("MenuText"), 1);
		Assert.Equal(0.5f, Alpha("Arrow"), 2);
	}

	[Fact]
	public void MultiResolutionScalesAndPlacesXByTheAspect()
	{
		// Setting Portrait first lets the test see the level switch the orientation to
		// LandscapeLeft.
		Screen.orientation = ScreenOrientation.Portrait;
		Load(() => { Screen.width = 1280; Screen.height = 720; });
		// k = 0.6 * 1280 / 720 ≈ 1.067, so the object at 100 lands near 106.7 and is scaled by k,
		// and the sprite lands near -106.7.
		float k = 0.6f * 1280 / 720;
		Assert.Equal(100 * k, Obj("MultiResObject").transform.position.x, 2);
		Assert.Equal(k, Obj("MultiResObject").transform.localScale.x, 3);
		Assert.Equal(-100 * k, Obj("MultiresolutionSprite").transform.position.x, 2);
		Assert.Equal(k, Obj("MultiresolutionSprite").transform.localScale.x, 3);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		// Called directly, MultiScaleX moves WindFan from 200 to about 213.3 but leaves its scale
		// at 1.
		MultiresolutionObject.MultiScaleX(Obj("WindFan"));
		Assert.Equal(200 * k, Obj("WindFan").transform.position.x, 2);
		Assert.Equal(1f, Obj("WindFan").transform.localScale.x);
	}

	[Fact]
	public void DelAllWipesPlayerPrefsAtStart()
	{
		// Cash is stored before the load, and afterwards no PlayerPrefs lines remain at all.
		Load(() => PlayerPrefs.SetInt("cash", 500));
		Assert.Empty(PlayerPrefs.Lines());
	}
}

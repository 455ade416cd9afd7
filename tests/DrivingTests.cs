/*
 * Drives the car of levels 2, 4 and 5 and checks wheel torques, game flags, recorded events and
 * parking state. Each test starts from Drive and then feeds input through Mouse, Touch,
 * Game.Click, Game.Key or Move. Each of these ends by running at least one frame, so the car's
 * scripts have seen the input before anything is asserted. Positions are given in pixels from the
 * top-left and are flipped to the engine's bottom-up y before they are sent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J14 to J24: driving and parking on levels 2, 4 and 5.
public class DrivingTests
{
	// A level whose car reads these PlayerPrefs at Start.
	static CarController Drive(int level, int fourWheelDrive = 0, int steering = 0, bool android = false)
	{
		// The platform and preferences are written between Reset and Load, so they are already in
		// place when Start runs on the Frame that follows the load.
		Engine.Reset();
		Levels.Register();
		if (android) Application.platform = RuntimePlatform.Android;
		PlayerPrefs.SetInt("fourwheeldrive", fourWheelDrive);
		PlayerPrefs.SetInt("steering", steering);
		// Cash rises by this same amount, from 1000 to 1300, in the one-stage parking test.
		PlayerPrefs.SetInt("carscore", 300);
		Engine.Load(level);
		Engine.Frame();
		// Game.Find returns the first object with this name, so the tests work with a single car.
		return Game.Find<CarController>("Car");
	}

	/// <summary>
	/// Without four-wheel drive, only wheels 2 and 3 are expected to get motor torque, so they are
	/// the driven pair.
	/// </summary>
	static WheelCollider Wheel(int i) { return Game.Find<WheelCollider>("Wheel" + i); }

	// The mouse at a pixel from the top-left, held or not, for one frame.
	static void Mouse(float x, float y, bool held)
	{
		// Engine y counts up from the bottom, so y 390 from the top is sent as Screen.height -
		// 390. The gas test relies on a held button staying down through Engine.Run until a later
		// call releases it.
		Engine.Mouse(x, Screen.height - y, held);
		Engine.Frame();
	}

	static void Touch(float x, float y)
	{
		// Each call sends a single Began touch, so a Touch is one tap and not a hold.
		Engine.Touches(new Touch { position = new Vector2(x, Screen.height - y), phase = TouchPhase.Began });
		Engine.Frame();
	}

	static void Move(CarController car, float z, float x = 0, float y = 2)
	{
		// Teleports the car instead of driving it, and the frame lets triggers react to the new
		// spot.
		car.transform.position = new Vector3(x, y, z);
		Engine.Frame();
	}

	[Fact]
	public void GamePlayResetsTheFlagsAndStartsTheCar()
	{
		// All three flags start true, so the later check shows that GamePlayScript cleared each
		// one.
		GamePlayScript.isGameOver = GamePlayScript.isCrashed = GamePlayScript.isGamePaused = true;
		Game.Load(2);
		GamePlayScript play = Game.Find<GamePlayScript>("GamePlay");
		// With the script disabled, held gas gives no torque, so the 300 seen after re-enabling
		// comes from the script.
		play.enabled = false;
		Mouse(730, 390, true);
		Engine.Frame();
		Assert.Equal(0, Wheel(2).motorTorque);
		play.enabled = true;
		Engine.Frame();
		Assert.False(GamePlayScript.isGameOver || GamePlayScript.isCrashed || GamePlayScript.isGamePaused);
		Assert.Equal(300, Wheel(2).motorTorque);
	}

	[Fact]
	public void MouseGasDrivesTheRearWheelsAndTheHornSounds()
	{
		CarController car = Drive(2);
		Assert.Equal(10330, GameObject.Find("Gas").transform.position.x);
		Assert.Equal(10220, GameObject.Find("Break").transform.position.x);
		Mouse(730, 390, true);
		Engine.Run(0.3f);
		// Wheels 0 and 1 stay at 0 while 2 and 3 get 300, so the default drive is rear-only.
		Assert.Equal(new[] { 0f, 0f, 300f, 300f }, Enumerable.Range(0, 4).Select(i => Wheel(i).motorTorque));
		Assert.Equal(65, GameObject.Find("Gas").transform.localRotation.eulerAngles.x, 1);
		Assert.True(car.carIdle_audio.pitch > 1.1f);
		Mouse(730, 390, false);
		// The horn event must be absent here, so the later check proves that the click at (100,
		// 390) raised it.
		Assert.False(Game.Said("sound horn on Car"));
		Game.Click(100, 390);
		Assert.True(Game.Said("sound horn on Car"));
	}

	[Fact]
	public void ReverseGearWithFourWheelDriveAndTiltSteering()
	{
		// The arguments 1 and 1 switch on fourwheeldrive and steering.
		Drive(2, 1, 1);
		Engine.Tilt(0.5f);
		// The click at (720, 140) toggles the gear. The first press gives reverse, with -300 on
		// all four wheels, and the second press brings back 300.
		Game.Click(720, 140);
		Mouse(730, 390, true);
		Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(-300, Wheel(i).motorTorque));
		Assert.True(Game.Said("animation GearDownAnimation on Gearlevel"));
		Assert.Equal(10, GameObject.Find("Disk0").transform.localRotation.eulerAngles.y, 1);
		Mouse(730, 390, false);
		Game.Click(720, 140);
		Mouse(730, 390, true);
		Assert.Equal(300, Wheel(0).motorTorque);
		Assert.True(Game.Said("animation GearUpAnimation on Gearlevel"));
	}

	[Fact]
	public void BrakeHoldsAllWheelsUntilGasTakesOver()
	{
		Drive(2);
		// The brake at (620, 390) puts 75 brake torque on every wheel and no motor torque. Moving
		// the held mouse onto the gas clears the brake.
		Mouse(620, 390, true);
		Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(75, Wheel(i).brakeTorque));
		Assert.Equal(0, Wheel(2).motorTorque);
		Mouse(730, 390, true);
		Assert.Equal(0, Wheel(0).brakeTorque);
		Assert.Equal(300, Wheel(2).motorTorque);
	}

	[Fact]
	public void TouchesWorkThePedalsGearAndHorn()
	{
		Drive(2, android: true);
		Touch(730, 390);
		Assert.Equal(300, Wheel(3).motorTorque);
		Touch(620, 390);
		Assert.Equal(75, Wheel(3).brakeTorque);
		// The gear and horn taps come before the gas tap, so that tap drives in reverse at -300.
		Touch(720, 140);
		Touch(100, 390);
		Touch(730, 390);
		Assert.Equal(-300, Wheel(3).motorTorque);
		Assert.True(Game.Said("animation GearDownAnimation on Gearlevel"));
		Assert.True(Game.Said("sound horn on Car"));
	}

	[Fact]
	public void TerrainEndsNothingAndTheWallCrashesOnce()
	{
		CarController car = Drive(2);
		// Sitting at z 0 and height 0.9 must not end the game, but reaching z -48 must.
		Move(car, 0, 0, 0.9f);
		Assert.False(GamePlayScript.isGameOver);
		// The car reaches z -48 twice with a move away in between. Assert.Single then requires
		// exactly one crash sound, and gas after game over gives no torque.
		Move(car, -48);
		Move(car, 0);
		Move(car, -48);
		Assert.True(GamePlayScript.isGameOver && GamePlayScript.isCrashed);
		Assert.Single(Engine.events, "sound crash on Car");
		Mouse(730, 390, true);
		Assert.Equal(0, Wheel(2).motorTorque);
	}

	[Fact]
	public void UnrealisticEffectFreezesTheCarForFiveSeconds()
	{
		CarController car = Drive(2);
		// Moving to x 50, z -5 sets off the effect: the car stays kinematic with particles on
		// through 4.9 s, is free again by 5.1 s and ends at z -30.
		Move(car, -5, 50);
		Engine.Run(4.9f);
		Assert.True(car.rigidbody.isKinematic && car._unrealisticParticle.activeSelf);
		Engine.Run(0.2f);
		Assert.False(car.rigidbody.isKinematic || car._unrealisticParticle.activeSelf);
		Assert.Equal(-30, car.transform.position.z);
	}

	[Fact]
	public void PauseSoundStopAndDefaultReachTheCar()
	{
		CarController car = Drive(2);
		car.Pause(true);
		Mouse(730, 390, true);
		Assert.Equal(1350, Wheel(3).brakeTorque);
		Assert.Equal(0, Wheel(3).motorTorque);
		car.Pause(false);
		Engine.Frame();
		Assert.Equal(300, Wheel(3).motorTorque);
		car.carIdle_audio.Play();
		car.SoundStop();
		Assert.False(car.carIdle_audio.isPlaying);
		car.carIdle_audio.Play();
		car.stopAllSounds();
		Assert.False(car.carIdle_audio.isPlaying);
		car.Default();
		Assert.True(Game.Said("animation GearUpAnimation on Gearlevel"));
	}

	[Fact]
	public void ReturnPlaysTheBackHall()
	{
		Drive(2);
		Game.Key(KeyCode.Return);
		Assert.True(Game.Said("animation TractorHallAnimation on BackHall"));
	}

	[Fact]
	public void TwoStageParkingFillsTheBarOnEachSpotAndEmptiesItOnLeaving()
	{
		CarController car = Drive(2);
		Parking parking = car.GetComponent<Parking>();
		// After 1 s at z 100 the bar is near 0.3, and leaving to z 0 empties it at once. A full
		// 1.8 s stay freezes the car at x 5 and swaps parking1 for parking2, and 1.8 s at z 200
		// then ends the game.
		Move(car, 100);
		Engine.Run(1);
		Assert.Equal(0.3f, parking.DetectionBar.transform.localScale.x, 1);
		Assert.Equal(10002.4f, parking.temp.transform.position.x, 0);
		Move(car, 0);
		Assert.Equal(0, parking.DetectionBar.transform.localScale.x);
		Move(car, 100);
		Engine.Run(1.8f);
		Assert.Equal(5, car.transform.position.x);
		Assert.True(car.rigidbody.isKinematic && parking.parking2.activeSelf && parking.button_startMoaning.enabled);
		Assert.False(parking.parking1.activeSelf || GamePlayScript.isGameOver);
		Move(car, 200);
		Engine.Run(1.8f);
		Assert.True(GamePlayScript.isGameOver);
	}

	[Fact]
	public void SecondSpotWaitsForTheTrailUnlessTheLevelIsFree()
	{
		CarController car = Drive(2);
		Parking parking = car.GetComponent<Parking>();
		// With the second stage forced and trail1's renderer off, the second spot does not end the
		// game. Clearing trail1 and setting freeLevel lets it end.
		parking.parkingStartOrFinished = Parking.ParkingStartOrFinished.ParkingFinished;
		GameObject.Find("trail1").GetComponent<MeshRenderer>().enabled = false;
		Move(car, 200);
		Engine.Run(1.8f);
		Assert.False(GamePlayScript.isGameOver);
		// A free level has no trail to check.
		parking.trail1 = null;
		parking.freeLevel = true;
		Engine.Run(1.8f);
		Assert.True(GamePlayScript.isGameOver);
	}

	[Fact]
	public void OneStageParkingEndsTheGameOnceAndPaysTheScore()
	{
		CarController car = Drive(4);
		// Cash is set after Drive, so the payout is measured from 1000. A second stay leaves it at
		// 1300, so the score is paid once.
		PlayerPrefs.SetInt("cash", 1000);
		Move(car, 100);
		Engine.Run(1.8f);
		Assert.True(GamePlayScript.isGameOver);
		Assert.False(GamePlayScript.isCrashed);
		Assert.Equal(1300, PlayerPrefs.GetInt("cash"));
		Move(car, 0);
		Move(car, 100);
		Engine.Run(1.8f);
		Assert.Equal(1300, PlayerPrefs.GetInt("cash"));
	}

	[Fact]
	public void CountdownStopsWhenTheCarLeavesAndPlacesItAfterThree()
	{
		CarController car = Drive(5);
		Counter counter = car.GetComponent<Counter>();
		// Level 5 shows a countdown label after 1 s. Leaving clears the GUI and leaves the car
		// free, and after a return the car is placed at x 5 and frozen once the count finishes.
		Move(car, 100);
		Engine.Run(1);
		Assert.Contains("label '  3its Here' [375 90 400 100]", Engine.gui);
		Move(car, 0);
		Engine.Run(3.6f);
		Assert.Empty(Engine.gui);
		Assert.False(car.rigidbody.isKinematic);
		Move(car, 100);
		Engine.Run(2);
		Assert.Contains("label '  2its Here' [375 90 400 100]", Engine.gui);
		Engine.Run(2.6f);
		Assert.Equal(5, car.transform.position.x);
		Assert.True(car.rigidbody.isKinematic && counter.button_startMoaning.enabled);
		Assert.False(counter.parking1.activeSelf);
	}
}

/*
 * Drives level 1 through the host frame by frame and checks what the player sees: steering, speed,
 * surfing, the camera, the score, recycled track and terrain, zombie traffic, pickups, bombs,
 * crashes, the end screen, pause and the level buttons. The constructor clears the input and time
 * scale left behind by an earlier test. It then loads level 1 and finds the bike, GUI, traffic
 * manager and camera by name. Many tests set emptyTests so that no zombie walks. Crash builds a
 * collision by hand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Level 1, the ride, as the example builds it: each test loads it afresh and may set an
/// inspector value (godTests, emptyTests) before its first frame.
/// </summary>
public class RideTests
{
	BikeFSM bike;
	GameGUIFSM gui;
	VehicleManager traffic;
	Transform cam;

	public RideTests()
	{
		Program.RegisterLevels();
		// Input and Time.timeScale are static and outlive a test, so a held button, tilt or pause
		// is cleared before the level loads.
		Host.Release();
		Host.Tilt(0);
		Time.timeScale = 1;
		Load();
	}

	/// <summary>
	/// A test that leaves the level calls this again, so the fields point at the objects of the new
	/// load.
	/// </summary>
	void Load()
	{
		Host.Load(1);
		bike = Host.Find("Bike").GetComponent<BikeFSM>();
		gui = Host.Find("GUI").GetComponent<GameGUIFSM>();
		traffic = Host.Find("TrackManager").GetComponent<VehicleManager>();
		cam = Host.Find("Main Camera").transform;
	}

	Vector3 BikeAt { get { return bike.transform.position; } }

	Vehicle Zombie(int i)
	{
		return traffic.vehicles[i].GetComponent<Vehicle>();
	}

	List<Vehicle> Walking()
	{
		List<Vehicle> walking = new List<Vehicle>();
		foreach (GameObject o in traffic.vehicles)
			if (o.GetComponent<Vehicle>().StartMove)
				walking.Add(o.GetComponent<Vehicle>());
		return walking;
	}

	static bool AtRest(int bomb)
	{
		// A bomb counts as at rest while its x is exactly 100 + 10 * bomb, so Cracker2 rests at x
		// 120.
		return Host.Find("Cracker" + bomb).transform.position.x == 100 + 10 * bomb;
	}

	/// <summary>
	/// With no traffic, sends Zombie0 down the bike's lane and runs until the bike hits it.
	/// </summary>
	void Crash()
	{
		traffic.emptyTests = true;
		// One frame runs with emptyTests set. Zombie0 is then placed 30 ahead of the bike and 3
		// below it, and the loop allows up to 100 frames for the hit; the assertion fails the test
		// if no hit came.
		Host.Step();
		Zombie(0).transform.position = BikeAt + new Vector3(0, -3, 30);
		Zombie(0).StartMove = true;
		for (int i = 0; i < 100 && bike.State != BikeFSM.BikeState.Jump; i++)
			Host.Step();
		Assert.Equal(BikeFSM.BikeState.Jump, bike.State);
	}

	[Fact]
	public void TheBikeRidesForwardAndTiltOrTheButtonsSteerIt()
	{
		traffic.emptyTests = true;
		Host.Run(1);
		// The ride starts at z 125 (see the restart test), so one second covers 45 to 55 units.
		Assert.InRange(BikeAt.z, 170, 180);
		Assert.Equal(BikeFSM.BikeState.Running, bike.State);

		// Press changes the state within the call, with no frame run; each release is followed by
		// a frame before the next button.
		Host.Press("Right");
		Assert.Equal(BikeFSM.BikeState.RightTurn, bike.State);
		Host.Release();
		Host.Step();
		Host.Press("Left");
		Assert.Equal(BikeFSM.BikeState.LeftTurn, bike.State);
		Host.Release();
		Host.Step();
		Host.Press("Jump");
		Assert.True(bike.Jumping);
		Host.Release();

		Host.Tilt(0.5f);
		Host.Run(0.5f);
		Assert.Equal(BikeFSM.BikeState.RightTurn, bike.State);
		float x = BikeAt.x;
		Assert.True(x > 1);
		Host.Tilt(0);
		Host.Step();
		Host.Tilt(-0.5f);
		Host.Run(0.5f);
		Assert.Equal(BikeFSM.BikeState.LeftTurn, bike.State);
		Assert.True(BikeAt.x < x);
		// A tilt of 0.1 is too small to steer, so the state returns to Running after one frame.
		Host.Tilt(0.1f);
		Host.Step();
		Assert.Equal(BikeFSM.BikeState.Running, bike.State);

		Host.Tilt(1);
		// The bike is placed at x 6 with full right tilt, and one frame brings it to x 5.9 rather
		// than further right.
		bike.transform.position = new Vector3(6, 3, BikeAt.z);
		Host.Step();
		Assert.Equal(5.9f, BikeAt.x, 3);
	}

	[Fact]
	public void AFingerOnTouchSpeedsUpWidensTheViewAndSwitchesTheEngineClip()
	{
		traffic.emptyTests = true;
		Host.Run(1);
		Camera view = cam.GetComponent<Camera>();
		Assert.Equal(50, view.fieldOfView);

		Host.Press("Touch");
		Host.Run(1);
		// Holding the finger for a second raises speed to at least 3000 and widens the view from
		// 50 to between 55 and 60. Half a second after release the speed is back at exactly 2500,
		// while the view is still closing: at least 0.5 below its widest but above 50.
		Assert.InRange(bike.speed, 3000, bike.maxSpeed);
		Assert.InRange(view.fieldOfView, 55, 60);
		Assert.Same(bike.SpeedengineSound, bike.audio.clip);
		float widest = view.fieldOfView;

		Host.Release();
		Host.Run(0.5f);
		Assert.Equal(2500, bike.speed);
		Assert.InRange(view.fieldOfView, 50.1f, widest - 0.5f);
		Assert.Same(bike.engineSound, bike.audio.clip);
	}

	[Fact]
	public void EverySurfTimeTheRiderStandsToSurfWithTheCameraRaisedThenSitsAgain()
	{
		traffic.emptyTests = true;
		// The stand comes between SurfTime - 0.1 and SurfTime + 0.1 seconds. A second later the
		// rider surfs, with the camera more than 61.3 above the bike. After another SurfTime the
		// rider sits and the camera drops back under 61.1.
		Host.Run(bike.SurfTime - 0.1f);
		Assert.False(bike.Surfing);
		Host.Run(0.2f);
		Assert.True(bike.Surfing);
		Assert.True(bike.loco.GetBool("OnStand"));
		Host.Run(1);
		Assert.True(bike.loco.GetBool("OnSurf"));
		Assert.True(cam.position.y > BikeAt.y + 61.3f);

		Host.Run(bike.SurfTime);
		Assert.False(bike.Surfing);
		Host.Run(1);
		Assert.True(cam.position.y < BikeAt.y + 61.1f);
	}

	[Fact]
	public void TheCameraFollowsFromBehindAndRollsWithTheBike()
	{
		traffic.emptyTests = true;
		Host.Tilt(0.6f);
		Host.Run(1);

		// Worked case: with the bike at x 6, the camera sits 74 behind it at x 5 and rolls 4
		// degrees.
		Assert.Equal(BikeAt.z - 74, cam.position.z, 3);
		Assert.Equal(BikeAt.x / 1.2f, cam.position.x, 3);
		Assert.Equal(BikeAt.x / 1.5f, cam.rotation.eulerAngles.z, 2);
	}

	[Fact]
	public void TheScoreShowsTheDistanceInMetres()
	{
		traffic.emptyTests = true;
		Host.Run(2);

		// The text is the bike's z less 7, rounded: at z 307.4 it reads 300 m.
		Assert.Equal(Mathf.Round(BikeAt.z - 7) + " m", Host.Find("Score").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void ATrackSensorSendsTheOtherPieceAheadAndPlacesThePickups()
	{
		TrackManager tracks = Host.Find("TrackManager").GetComponent<TrackManager>();
		traffic.emptyTests = true;
		// After 40 s the next piece is Track_B, starting at 1536. One more second moves Track_A to
		// 3072, sets the next end to 3328 and makes Track_A next again.
		Host.Run(40);
		Assert.Equal(1536, tracks.NextTrackStartPoint.z);
		Assert.Equal(TrackManager.TrackName.Track_B, tracks.NextTrack);

		Host.Run(1);
		Assert.Equal(3072, tracks.track_A.transform.position.z);
		Assert.Equal(3072, tracks.NextTrackStartPoint.z);
		Assert.Equal(3072 + 256, tracks.NextTrackEndPoint.z);
		Assert.Equal(TrackManager.TrackName.Track_A, tracks.NextTrack);
		foreach (GameObject pickup in new[] { traffic.pickup, traffic.pickup1 })
		{
			Assert.True(pickup.activeSelf);
			// Each pickup lands in a lane at x -5, 0 or 5, with z between 2276 and 2556.
			Assert.Contains(pickup.transform.position.x, new[] { -5f, 0f, 5f });
			Assert.InRange(pickup.transform.position.z, 2136 + 140, 2136 + 420);
		}
	}

	[Fact]
	public void ATerrainSensorMovesAnotherPieceOneTerrainHeightAhead()
	{
		traffic.emptyTests = true;
		Host.Run(7);
		// Between 7 and 8 seconds, Terrain1 moves from -1000 to 1000, which is 2000 ahead.
		Assert.Equal(-1000, Host.Find("Terrain1").transform.position.z);

		Host.Run(1);
		Assert.Equal(1000, Host.Find("Terrain1").transform.position.z);
	}

	[Fact]
	public void ZombiesWalkTowardTheBikeAndTheLastOnePastPlacesTheNextBatch()
	{
		bike.godTests = true;
		// No zombie walks in the first 0.9 s. By 1.1 s, between trafficDensity and twice that many
		// walk, each over 100 ahead of the bike and within x -5.5 to 5.5.
		Host.Run(0.9f);
		Assert.Empty(Walking());

		Host.Run(0.2f);
		List<Vehicle> first = Walking();
		Assert.InRange(first.Count, traffic.trafficDensity, 2 * traffic.trafficDensity);
		foreach (Vehicle zombie in first)
		{
			Assert.True(zombie.transform.position.z > BikeAt.z + 100);
			Assert.InRange(zombie.transform.position.x, -5.5f, 5.5f);
		}
		Vehicle last = Host.Find("_LastVehicle").GetComponent<Vehicle>();
		float z = last.transform.position.z;
		Host.Step();
		Assert.True(last.transform.position.z < z);

		// Up to 2000 frames are allowed for _LastVehicle to stop. It is then named " " and parked
		// at x -60 or less. Every walker is under 25 behind the bike, and at least trafficDensity
		// of them, the next batch, are over 100 ahead.
		for (int i = 0; i < 2000 && last.StartMove; i++)
			Host.Step();
		Assert.Equal(" ", last.name);
		Assert.True(last.transform.position.x <= -60);
		int ahead = 0;
		foreach (Vehicle zombie in Walking())
		{
			Assert.True(zombie.transform.position.z > BikeAt.z - 25);
			if (zombie.transform.position.z > BikeAt.z + 100)
				ahead++;
		}
		Assert.True(ahead >= traffic.trafficDensity);
	}

	[Fact]
	public void WithTrafficDensityAtTheZombieCountEveryZombieWalksAndTheRideGoesOn()
	{
		traffic.trafficDensity = traffic.vehicles.Count;

		// Runs on a task with a 10 s limit, so the test fails instead of blocking if placing a
		// batch that needs every zombie never ends.
		Assert.True(System.Threading.Tasks.Task.Run(() => Host.Run(1.1f)).Wait(10000));
		Assert.Equal(traffic.vehicles.Count, Walking().Count);
	}

	[Fact]
	public void RidingIntoAPickupHidesItAndFillsABombSlotWithTheSound()
	{
		bike.godTests = true;
		// Up to 300 frames are allowed for the bike to reach the first pickup.
		for (int i = 0; i < 300 && traffic.pickup.activeSelf; i++)
			Host.Step();

		Assert.False(traffic.pickup.activeSelf);
		Assert.Equal(1, bike.BananasCount);
		Assert.Equal(1, bike.Bomb0Count + bike.Bomb1Count + bike.Bomb2Count + bike.Bomb3Count + bike.Bomb4Count);
		Assert.Single(gui.bombsCounter, icon => icon.activeSelf);
		// The pickup sound is read off the object named One shot audio.
		Assert.Same(gui.pickUpSound, Host.Find("One shot audio").GetComponent<AudioSource>().clip);
	}

	[Fact]
	public void TheBombButtonsThrowTheirSlotsBombOnlyWhileItHoldsOneAndBananaWhileTheCountLasts()
	{
		traffic.emptyTests = true;
		Host.Step();
		// With every slot at zero, each bomb button throws nothing; in the second loop, with each
		// slot at one, each button throws its own bomb.
		for (int i = 0; i < 5; i++)
		{
			Host.Tap("Bomb" + i);
			Host.Run(0.3f);
			Assert.True(AtRest(i));
		}

		bike.Bomb0Count = bike.Bomb1Count = bike.Bomb2Count = bike.Bomb3Count = bike.Bomb4Count = 1;
		for (int i = 0; i < 5; i++)
		{
			Host.Tap("Bomb" + i);
			Host.Run(0.3f);
			Assert.False(AtRest(i));
		}

		// The 3.2 s waits let thrown bombs get back to rest, which the last check needs. The
		// banana tap with a count of 1 throws a bomb; the next tap throws none.
		Host.Run(3.2f);
		bike.BananasCount = 1;
		Host.Tap("Banana");
		Host.Run(0.3f);
		Assert.Contains(false, new[] { AtRest(0), AtRest(1), AtRest(2), AtRest(3), AtRest(4) });
		Host.Run(3.2f);
		Host.Tap("Banana");
		Host.Run(0.3f);
		Assert.DoesNotContain(false, new[] { AtRest(0), AtRest(1), AtRest(2), AtRest(3), AtRest(4) });
	}

	[Fact]
	public void ABombThatMeetsAZombieKillsItAndHittingTheLastPlacesTheNextBatch()
	{
		traffic.emptyTests = true;
		Host.Step();
		Vehicle zombie = Zombie(0);
		Vector3 parked = zombie.transform.position;
		// Zombie0 is set 80 ahead and 0.3 to the side, under the last vehicle's name, so its death
		// must also start the next batch.
		zombie.transform.position = BikeAt + new Vector3(0.3f, -3, 80);
		zombie.name = "_LastVehicle";
		zombie.StartMove = true;
		bike.Bomb2Count = 1;

		Host.Tap("Bomb2");
		Host.Run(0.6f);
		// At 0.6 s the zombie is rising with bomb 2's trail, the bomb is back at rest and no other
		// zombie walks. By 1.7 s bomb 2's explosion shows and the next batch walks. By 1.9 s the
		// zombie is parked again at its old x.
		Assert.True(zombie.UpGoesByBomb);
		Assert.True(zombie.bombTrails[2].activeSelf);
		Assert.True(AtRest(2));
		Assert.Empty(Walking().FindAll(v => v != zombie));

		Host.Run(1.1f);
		Assert.True(zombie.bombExplodEffects[2].activeSelf);
		Assert.NotEmpty(Walking().FindAll(v => v != zombie));
		Host.Run(0.2f);
		Assert.False(zombie.StartMove);
		Assert.Equal(parked.x, zombie.transform.position.x);

		// OnGameEnd is called directly, so the kill count is read without a crash.
		gui.OnGameEnd();
		Assert.Equal("1", Host.Find("Kills").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void ACrashLaunchesTheBikeThenBlastsThenEndsTheGameWithANewBest()
	{
		// A stored best of 10 makes this run a new best. Console output is captured to find the
		// printed message.
		PlayerPrefs.SetFloat("HiScore", 10);
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			Crash();
			// At the hit, the bike's collider and every GUI button are off and the crash sound
			// plays. The bike then climbs for a second, and the blast shows between 1 and 1.2 s
			// with the rider hidden. The end buttons wait until 3.2 s.
			Assert.False(bike.collider.enabled);
			Assert.DoesNotContain(true, Array.ConvertAll(gui.uiElements, c => c.enabled));
			Assert.Same(bike.crashSound, Host.Find("One shot audio").GetComponent<AudioSource>().clip);
			float y = BikeAt.y;
			Host.Run(1);
			Assert.True(BikeAt.y > y);
			Assert.False(Host.Find("Blast").activeSelf);

			Host.Run(0.2f);
			Assert.True(Host.Find("Blast").activeSelf);
			Assert.False(bike.Bheem.activeSelf);
			Assert.False(Host.Find("Restart").activeSelf);

			Host.Run(2);
			// Both scores equal the distance text without its unit, and since it beats 10 it is
			// stored as HiScore.
			string distance = Host.Find("Score").GetComponent<TextMesh>().text.Replace(" m", "");
			Assert.Equal(distance, Host.Find("CurrentScore").GetComponent<TextMesh>().text);
			Assert.Equal(distance, Host.Find("HighScore").GetComponent<TextMesh>().text);
			Assert.Equal("0", Host.Find("Kills").GetComponent<TextMesh>().text);
			Assert.Equal(distance, PlayerPrefs.GetFloat("HiScore").ToString());
			Assert.True(Host.Find("NewScore").activeSelf);
			Assert.True(Host.Find("GameEnd").activeSelf);
			Assert.True(Host.Find("Restart").activeSelf && Host.Find("Home").activeSelf);
			Assert.Empty(Walking());
			Assert.Contains("asked to show", printed.ToString());
		}
		finally
		{
			// Restored in finally so later tests print to the real console even if an assertion
			// fails.
			Console.SetOut(console);
		}
	}

	[Fact]
	public void OnAFirstLaunchARunShorterThan1000MetresIsNotANewBest()
	{
		// With no HiScore stored, a crash this early leaves the best at 1000 and hides NewScore.
		PlayerPrefs.DeleteKey("HiScore");
		Crash();
		Host.Run(3.3f);

		Assert.True(Host.Find("CurrentScore").activeSelf);
		Assert.False(Host.Find("NewScore").activeSelf);
		Assert.Equal(1000, PlayerPrefs.GetFloat("HiScore"));
		Assert.Equal("1000", Host.Find("HighScore").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void PauseFreezesTheGameAndResumeUndoesIt()
	{
		traffic.emptyTests = true;
		Host.Run(1);

		Host.Tap("Pause");
		// Pause sets timeScale to 0, stops the engine sound and swaps Pause for Resume; a further
		// second of running leaves z unchanged.
		Assert.Equal(0, Time.timeScale);
		Assert.False(bike.audio.isPlaying);
		Assert.False(Host.Find("Pause").activeSelf);
		Assert.True(Host.Find("Resume").activeSelf);
		float z = BikeAt.z;
		Host.Run(1);
		Assert.Equal(z, BikeAt.z);

		Host.Tap("Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(bike.audio.isPlaying);
		Assert.True(Host.Find("Pause").activeSelf);
		Assert.False(Host.Find("Resume").activeSelf);
		Host.Run(0.5f);
		Assert.True(BikeAt.z > z);
	}

	[Fact]
	public void RestartReloadsTheRideAndHomeOrEscapeGoBackToTheTitle()
	{
		Crash();
		// By 3.3 s after the crash the end buttons are up. Restart reloads level 1 with timeScale
		// 1 and the bike back at z 125.
		Host.Run(3.3f);
		Host.Tap("Restart");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Transform newBike = Host.Find("Bike").transform;
		Assert.Equal(125, newBike.position.z);
		Host.Run(1);
		Assert.True(newBike.position.z > 125);

		Host.Tap("Pause");
		// Escape while paused goes to level 0 and still restores timeScale 1. Load then returns to
		// level 1 for the Home check.
		Host.Escape();
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);

		Load();
		Crash();
		Host.Run(3.3f);
		Host.Tap("Home");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TheCallsNoScriptMakesDoWhatTheirCodeSays()
	{
		traffic.emptyTests = true;
		Host.Tilt(1);
		Host.Run(1);
		Assert.True(BikeAt.x > 3);

		// Each call here is made directly. With the bike past x 3, PlayMaskAnim puts the mask's
		// parent at x 1.5.
		gui.PlayMaskAnim();
		Assert.True(gui.maskPlane.activeSelf);
		Assert.Equal(1.5f, gui.maskPlane.transform.parent.localPosition.x);
		Assert.True(gui.maskPlane.animation.isPlaying);

		TrackManager tracks = Host.Find("TrackManager").GetComponent<TrackManager>();
		tracks.track_B.transform.position = Vector3.zero;
		// ResetWorld puts the bike at (0, 3, 125), the camera at (0, 61, 50) and Track_B at z
		// 1536.
		tracks.ResetWorld();
		Assert.Equal("(0.0, 3.0, 125.0)", BikeAt.ToString());
		Assert.Equal("(0.0, 61.0, 50.0)", cam.position.ToString());
		Assert.Equal(1536, tracks.track_B.transform.position.z);

		gui.ClearHighScore();
		Assert.False(PlayerPrefs.HasKey("HiScore"));

		Vector3 parked = Zombie(0).transform.position;
		// Explode turns the collider off, launches the zombie at 150000 upward and shows the trail
		// for GameGUIFSM.bombNumber. 1.3 s later the zombie is parked where it stood, with its
		// collider on.
		Zombie(0).Explode();
		Assert.False(Zombie(0).collider.enabled);
		Assert.Equal(150000, Zombie(0).rigidbody.velocity.y);
		Assert.True(Zombie(0).bombTrails[GameGUIFSM.bombNumber].activeSelf);

		float y = Zombie(1).transform.position.y;
		// Fall lifts the zombie by 0.6 and rolls it to 270 degrees; ForceUp launches it at 100000.
		Zombie(1).Fall();
		Assert.Equal(y + 0.6f, Zombie(1).transform.position.y, 3);
		Assert.Equal(270, Zombie(1).transform.rotation.eulerAngles.z, 2);

		Zombie(2).ForceUp();
		Assert.Equal(100000, Zombie(2).rigidbody.velocity.y);

		Host.Run(1.3f);
		Assert.Equal(parked, Zombie(0).transform.position);
		Assert.True(Zombie(0).collider.enabled);
	}

	[Fact]
	public void ThePickupsFloatAndSpinAndTheRoadScrolls()
	{
		traffic.emptyTests = true;
		Host.Run(1);
		Transform gift = Host.Find("PickupGift").transform;
		// The gift bobs as cos(6 t) * 0.3 + 0.05 and turns 3 degrees a frame. The road's texture
		// offset is twice the game time.
		Assert.Equal(Mathf.Cos(Time.time * 6) * 0.3f + 0.05f, gift.localPosition.y, 3);
		float turn = gift.rotation.eulerAngles.y;
		Host.Step();
		Assert.Equal((turn + 3) % 360, gift.rotation.eulerAngles.y, 2);

		Renderer road = Host.Find("Road").GetComponent<Renderer>();
		Assert.Equal(Time.time * 2, road.material.mainTextureOffset.x, 3);
	}
}

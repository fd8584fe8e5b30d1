/*
 * Builds level 1 when Host.Load calls it. Every object is made and wired in this one method before
 * the first Host.Step, so each script already has its fields set when it gets Awake and Start. A
 * single AdmofiUIManager, BikeFSM and VehicleManager are handed to every script that asks for one.
 * The spare zombies and bombs start to the sides and below, and the play screen near y 1000, so
 * their boxes start clear of the ride's in the box-overlap physics step.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level 1, the ride: the bike where TrackManager.ResetWorld puts it, the two track pieces, the
/// terrain, the zombies, the pickups, the five bombs and the play screen, wired as the scripts ask.
/// The numbers make a ride show every job within a minute: the bike covers 50 units a second.
/// </summary>
public static class Ride
{
	/// <summary>
	/// More than four times trafficDensity, so that every batch finds idle zombies to place.
	/// </summary>
	const int ZombieCount = 16;

	public static void Build()
	{
		// Made first so that the bike, the GUI and, through Control, every button get this same
		// instance.
		AdmofiUIManager ads = Scene.Make("Ads", Vector3.zero).AddComponent<AdmofiUIManager>();

		// The bike starts at z 125. Rider and Blast are made as its children at its own x and z,
		// and the EndTrigger child 20 units behind it at z 105.
		GameObject bikeObject = Scene.Make("Bike", new Vector3(0, 3, 125));
		bikeObject.tag = "Player";
		bikeObject.AddComponent<Rigidbody>();
		// A solid box: meeting a solid zombie box sends OnCollisionEnter to both objects, and
		// meeting a trigger box such as a sensor or a pickup sends OnTriggerEnter to both.
		Scene.Box(bikeObject, new Vector3(1.5f, 4, 2));
		bikeObject.AddComponent<AudioSource>();
		BikeFSM bike = bikeObject.AddComponent<BikeFSM>();
		bike.loco = bikeObject.AddComponent<Animator>();
		bike.speed = 2500;
		bike.maxSpeed = 5000;
		bike.acceleration = 1;
		bike.trackChangeSpeed = 300;
		bike.SurfTime = 5;
		bike.engineSound = Scene.Clip("Engine");
		bike.SpeedengineSound = Scene.Clip("SpeedEngine");
		bike.crashSound = Scene.Clip("Crash");
		bike.explosionSound = Scene.Clip("Explosion");
		bike.adscript = ads;
		bike.Bheem = Scene.Make("Rider", new Vector3(0, 4, 125), bikeObject.transform);
		bike.Blast = Scene.Make("Blast", new Vector3(0, 3, 125), bikeObject.transform);
		// Blast starts inactive, so Host sends its scripts no messages until something activates
		// it.
		bike.Blast.SetActive(false);
		GameObject end = Scene.Make("EndTrigger", new Vector3(0, 0, 105), bikeObject.transform);
		// A trigger 40 wide and only 2 deep, and each overlap with it is reported to both sides
		// once, on the step it begins.
		Scene.Box(end, new Vector3(40, 10, 2), true);
		// Its vehicleManager is set further down, once the VehicleManager exists.
		EndTrigger endTrigger = end.AddComponent<EndTrigger>();

		// Camera.main returns the first enabled camera on an active object tagged MainCamera; the
		// GUI camera made later gets no tag here, so this one is the main camera.
		GameObject cam = Scene.Make("Main Camera", new Vector3(0, 61, 50));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().fieldOfView = 50;
		BikeCamera follow = cam.AddComponent<BikeCamera>();
		follow.target = bikeObject.transform;
		follow.bike = bike;

		// Both managers live on this one object.
		GameObject managers = Scene.Make("TrackManager", Vector3.zero);
		TrackManager tracks = managers.AddComponent<TrackManager>();
		// Track_A starts at z 0 and Track_B at 1536, where A's End marker lies, so the two pieces
		// join end to end.
		tracks.track_A = Track("Track_A", 0, NextTrackSensor.TrackState.On_Track_A, tracks);
		tracks.track_B = Track("Track_B", 1536, NextTrackSensor.TrackState.On_Track_B, tracks);
		tracks.bike = bikeObject.transform;
		tracks.bikeCam = cam.transform;
		VehicleManager traffic = managers.AddComponent<VehicleManager>();
		traffic.playerBike = bikeObject;
		traffic.trafficDensity = 4;
		// Both pickups lie ahead of the bike's start at z 125: one at x 0, z 300 and one at x -5,
		// z 700.
		traffic.pickup = Pickup("Pickup", new Vector3(0, 1.2f, 300));
		traffic.pickup1 = Pickup("Pickup1", new Vector3(-5, 1.2f, 700));
		endTrigger.vehicleManager = traffic;

		EnvironmentManager environment = Scene.Make("Environment", Vector3.zero).AddComponent<EnvironmentManager>();
		environment.terrainHeight = 1000;
		// Terrain1 sits one terrainHeight behind Terrain0, at z -1000, so their sensors lie at z
		// 500 and -500.
		environment.terrainSensors = new NextTerrainSensor[] { Terrain("Terrain0", 0, environment), Terrain("Terrain1", -1000, environment) };
		GameObject road = Scene.Make("Road", Vector3.zero);
		road.AddComponent<Renderer>();
		road.AddComponent<UVSCROOLING>().UVSCROOLINGSPEED = 2;

		List<GameObject> trails = new List<GameObject>();
		List<GameObject> explosions = new List<GameObject>();
		// Five trails and five explosions form one pool that every zombie shares through these two
		// lists. They wait at x -40 with no boxes, so they touch nothing.
		for (int i = 0; i < 5; i++)
		{
			trails.Add(Scene.Make("BombTrail" + i, new Vector3(-40, 0, 0)));
			GameObject explosion = Scene.Make("Explosion" + i, new Vector3(-40, 0, 0));
			explosion.AddComponent<Light>();
			explosions.Add(explosion);
		}
		for (int i = 0; i < ZombieCount; i++)
		{
			// Zombies wait in a row at x -60, -64 and on to -120. Neighbours are 4 apart, and
			// their boxes are 1.5 wide, so the reach is 1.5 and no two overlap.
			GameObject zombie = Scene.Make("Zombie" + i, new Vector3(-60 - 4 * i, 0, 0));
			zombie.tag = "Zombie";
			zombie.layer = LayerMask.NameToLayer("ObstacleLayer");
			zombie.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
			Scene.Box(zombie, new Vector3(1.5f, 4, 1));
			zombie.AddComponent<Rigidbody>();
			// Each zombie has its own Vehicle, Animator and Rigidbody. It is added to the
			// VehicleManager's vehicles list in order of index.
			Vehicle vehicle = zombie.AddComponent<Vehicle>();
			vehicle.ZombieAnimController = zombie.AddComponent<Animator>();
			vehicle.carSpeed = 10;
			vehicle.bombTrails = trails;
			vehicle.bombExplodEffects = explosions;
			traffic.vehicles.Add(zombie);
		}

		// The play screen spans y 995 to 1008, far above every ride object, so its boxes never
		// meet the ride's.
		GameObject screen = Scene.Make("GUI", new Vector3(0, 1000, 0));
		screen.AddComponent<Camera>();
		GameGUIFSM gui = screen.AddComponent<GameGUIFSM>();
		gui.bike = bike;
		gui.adscript = ads;
		gui.vManager = traffic;
		gui.pickUpSound = Scene.Clip("PickUp");
		for (int i = 0; i < 5; i++)
		{
			// Bombs wait at y -50 and x 100, 110 up to 140. At 10 apart with boxes 2 wide, they do
			// not touch each other.
			GameObject bomb = Scene.Make("Cracker" + i, new Vector3(100 + 10 * i, -50, 0));
			Scene.Box(bomb, new Vector3(2, 2, 6));
			bomb.AddComponent<AudioSource>();
			BananaPeel peel = bomb.AddComponent<BananaPeel>();
			peel.vehicleManager = traffic;
			peel.fsm = gui;
			peel.crackersound = Scene.Clip("Cracker");
			gui.bombs.Add(bomb);
		}

		gui.scoreText = Text("Score", new Vector3(0, 1008, 0), screen);
		gui.currentScoreMesh = Text("CurrentScore", new Vector3(0, 1003, 0), screen);
		gui.currentScoreBG = Scene.Make("CurrentScoreBG", new Vector3(0, 1003, 0.1f), screen.transform);
		gui.hightScoreMesh = Text("HighScore", new Vector3(0, 1002, 0), screen);
		gui.highScoreBG = Scene.Make("HighScoreBG", new Vector3(0, 1002, 0.1f), screen.transform);
		gui.killsScoreMesh = Text("Kills", new Vector3(0, 1001, 0), screen);
		gui.newScoreBG = Scene.Make("NewScore", new Vector3(2, 1003, 0), screen.transform);
		gui.bananaCounter = Scene.Make("BananaCounter", new Vector3(10, 1008, 0), screen.transform);
		gui.bombsCounter = new List<GameObject>();
		// The five bomb icons start hidden.
		for (int i = 0; i < 5; i++)
		{
			GameObject icon = Scene.Make("BombIcon" + i, new Vector3(-4 + 2 * i, 1006, 0), screen.transform);
			icon.SetActive(false);
			gui.bombsCounter.Add(icon);
		}
		GameObject panel = Scene.Make("GameEnd", new Vector3(0, 1002, 0.2f), screen.transform);
		// The end panel and the kills text make up gamend and are hidden together here. The kills
		// text is also gui.killsScoreMesh, so it starts hidden as well.
		gui.gamend.Add(panel);
		gui.gamend.Add(gui.killsScoreMesh.gameObject);
		foreach (GameObject o in gui.gamend)
			o.SetActive(false);
		GameObject maskRoot = Scene.Make("MaskRoot", new Vector3(0, 999.5f, 0), screen.transform);
		gui.maskPlane = Scene.Make("Mask", new Vector3(0, 999.5f, 0), maskRoot.transform);
		gui.maskPlane.AddComponent<Animation>();

		// The buttons used while riding, Pause at index 2 and Resume at index 3 of uiElements.
		UIButtonTests.UIButtonType[] riding =
		{
			UIButtonTests.UIButtonType.Right, UIButtonTests.UIButtonType.Left, UIButtonTests.UIButtonType.Pause,
			UIButtonTests.UIButtonType.Resume, UIButtonTests.UIButtonType.Jump, UIButtonTests.UIButtonType.Touch,
			UIButtonTests.UIButtonType.Banana, UIButtonTests.UIButtonType.Bomb0, UIButtonTests.UIButtonType.Bomb1,
			UIButtonTests.UIButtonType.Bomb2, UIButtonTests.UIButtonType.Bomb3, UIButtonTests.UIButtonType.Bomb4
		};
		// uiElements holds the buttons' colliders, not the buttons. There are twelve boxes along y
		// 995, at x -11 to 11, 2 apart and each 1 wide.
		gui.uiElements = new BoxCollider[riding.Length];
		for (int i = 0; i < riding.Length; i++)
		{
			gui.uiElements[i] = Control(riding[i], new Vector3(-11 + 2 * i, 995, 0), gui).GetComponent<BoxCollider>();
		}
		// Resume, at index 3, starts inactive, so only Pause of the pair can be pressed at first:
		// Host.Press refuses an inactive object.
		gui.uiElements[3].gameObject.SetActive(false);
		// Restart and Home are kept as objects and are not in uiElements.
		gui.restartButton = Control(UIButtonTests.UIButtonType.Restart, new Vector3(-2, 997, 0), gui).gameObject;
		gui.homeButton = Control(UIButtonTests.UIButtonType.Home, new Vector3(2, 997, 0), gui).gameObject;
	}

	static UIButtonTests Control(UIButtonTests.UIButtonType type, Vector3 position, GameGUIFSM gui)
	{
		// Each button is named after its type, which is how a press command finds it, and is a
		// child of the GUI object. It copies the bike and the ad manager from gui, so gui.bike and
		// gui.adscript must be set before Control is called.
		UIButtonTests button = Scene.Button(type.ToString(), type, position, gui.transform);
		button.fsm = gui;
		button.bikefsm = gui.bike;
		button.adscript = gui.adscript;
		return button;
	}

	static TextMesh Text(string name, Vector3 position, GameObject screen)
	{
		return Scene.Make(name, position, screen.transform).AddComponent<TextMesh>();
	}

	/// <summary>
	/// A 1536 long piece of road whose sensor, a third of the way along, sends the other piece to
	/// its far end.
	/// </summary>
	static GameObject Track(string name, float z, NextTrackSensor.TrackState state, TrackManager manager)
	{
		GameObject piece = Scene.Make(name, new Vector3(0, 0, z));
		// The sensor lies 600 past the start of its piece: z 600 for Track_A and 2136 for Track_B.
		// Both pieces name their sensor Sensor and their end End, and Host.Find returns the first
		// active one, which is Track_A's.
		GameObject sensorObject = Scene.Make("Sensor", new Vector3(0, 0, z + 600), piece.transform);
		sensorObject.AddComponent<Renderer>();
		Scene.Box(sensorObject, new Vector3(40, 20, 4), true);
		NextTrackSensor sensor = sensorObject.AddComponent<NextTrackSensor>();
		sensor.manager = manager;
		sensor.track = state;
		// The far end of the piece: z 1536 for Track_A and 3072 for Track_B.
		sensor.endPoint = Scene.Make("End", new Vector3(0, 0, z + 1536), piece.transform).transform;
		return piece;
	}

	static NextTerrainSensor Terrain(string name, float z, EnvironmentManager environment)
	{
		GameObject piece = Scene.Make(name, new Vector3(0, 0, z));
		// Unlike the track sensors, each terrain sensor carries its piece's name, so the two can
		// be told apart by name.
		GameObject sensorObject = Scene.Make(name + "Sensor", new Vector3(0, 0, z + 500), piece.transform);
		Scene.Box(sensorObject, new Vector3(40, 20, 4), true);
		NextTerrainSensor sensor = sensorObject.AddComponent<NextTerrainSensor>();
		sensor.envMngr = environment;
		return sensor;
	}

	static GameObject Pickup(string name, Vector3 position)
	{
		GameObject pickup = Scene.Make(name, position);
		// The trigger box is on the pickup itself. The gift child has no box and only carries the
		// floating and spinning scripts, turning 150 degrees about y.
		Scene.Box(pickup, new Vector3(2, 2, 2), true);
		pickup.AddComponent<PicupCube>();
		GameObject gift = Scene.Make(name + "Gift", position, pickup.transform);
		gift.AddComponent<FloatingObj>();
		gift.AddComponent<rotaion>().speed = new Vector3(0, 150, 0);
		return pickup;
	}
}

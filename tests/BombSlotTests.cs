/*
 * Checks the bomb-slot rules of BikeFSM and GameGUIFSM on objects the constructor builds itself: a
 * tagged camera, a bike, a GUI with no buttons, and five bombs parked at known spots. After one
 * frame, each test sets counts directly and calls the GUI's throw methods. It then runs the host
 * and reads the counts, the icons' activity and whether a bomb has left its parking x.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The bomb slots' rules, on a bike, a GUI and five bombs that the test builds itself.
/// </summary>
public class BombSlotTests
{
	readonly BikeFSM bike;
	readonly GameGUIFSM gui;

	public BombSlotTests()
	{
		Host.Load(-1);
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		GameObject bikeObject = new GameObject("Bike");
		bikeObject.AddComponent<Rigidbody>();
		bikeObject.AddComponent<AudioSource>();
		bike = bikeObject.AddComponent<BikeFSM>();
		gui = new GameObject("GUI").AddComponent<GameGUIFSM>();
		gui.bike = bike;
		gui.uiElements = new BoxCollider[0];
		gui.currentScoreMesh = new GameObject("CurrentScore").AddComponent<TextMesh>();
		gui.hightScoreMesh = new GameObject("HighScore").AddComponent<TextMesh>();
		gui.bananaCounter = new GameObject("BananaCounter");
		gui.bombsCounter = new List<GameObject>();
		for (int i = 0; i < 5; i++)
		{
			GameObject icon = new GameObject("BombIcon" + i);
			// Icons start hidden, so any icon found active was switched on by the code under test.
			icon.SetActive(false);
			gui.bombsCounter.Add(icon);
			GameObject bomb = new GameObject("Cracker" + i);
			// Bomb i is parked at x = 100 + 10 * i, so bomb 3 sits at x 130; Thrown compares
			// against the same value.
			bomb.transform.position = new Vector3(100 + 10 * i, 2, 0);
			bomb.AddComponent<BananaPeel>();
			gui.bombs.Add(bomb);
		}
		Host.Step();
	}

	int[] Slots()
	{
		return new[] { bike.Bomb0Count, bike.Bomb1Count, bike.Bomb2Count, bike.Bomb3Count, bike.Bomb4Count };
	}

	bool Thrown(int i)
	{
		// Exact comparison: any move off the parking x counts as thrown.
		return gui.bombs[i].transform.position.x != 100 + 10 * i;
	}

	[Fact]
	public void APickupAddsToTheSharedCountAndToOneSlotAndShowsItsIcon()
	{
		bike.PickRandomAbility();

		Assert.Equal(1, bike.BananasCount);
		int[] slots = Slots();
		Assert.Equal(1, slots[0] + slots[1] + slots[2] + slots[3] + slots[4]);
		for (int i = 0; i < 5; i++)
			Assert.Equal(slots[i] == 1, gui.bombsCounter[i].activeSelf);
	}

	[Fact]
	public void PeelBombThrowsItsBombSpendsItsSlotAndHidesTheIconAtZero()
	{
		bike.Bomb2Count = 2;
		gui.bombsCounter[2].SetActive(true);

		gui.PeelBomb(2);
		// The throw comes between 0.1 and 0.2 s after the call, not at once.
		Host.Run(0.1f);
		Assert.False(Thrown(2));
		Host.Run(0.1f);
		Assert.True(Thrown(2));
		Assert.Equal(1, bike.Bomb2Count);
		Assert.True(gui.bombsCounter[2].activeSelf);

		// No time is run here: the slot count and the icon change within the call itself, and only
		// the throw is delayed.
		gui.PeelBomb(2);
		Assert.Equal(0, bike.Bomb2Count);
		Assert.False(gui.bombsCounter[2].activeSelf);
	}

	[Fact]
	public void PeelBombOnAnEmptySlotThrowsNothing()
	{
		gui.PeelBomb(1);
		// 0.3 s is longer than the delay seen above, so a throw would have shown by now; the count
		// also stays at 0 rather than going below it.
		Host.Run(0.3f);

		for (int i = 0; i < 5; i++)
			Assert.False(Thrown(i));
		Assert.Equal(0, bike.Bomb1Count);
	}

	[Fact]
	public void PeelBananaSpendsTheSharedCountAndHidesTheCounterAtZero()
	{
		bike.BananasCount = 1;

		gui.PeelBanana();
		Host.Run(0.2f);

		Assert.Equal(0, bike.BananasCount);
		Assert.False(gui.bananaCounter.activeSelf);
		// Which bomb the banana throws is not fixed, so the test passes if any of the five has
		// moved.
		Assert.Contains(true, new[] { Thrown(0), Thrown(1), Thrown(2), Thrown(3), Thrown(4) });
	}

	[Fact]
	public void InGodTestsAThrowSpendsNothing()
	{
		bike.godTests = true;
		bike.Bomb0Count = 1;
		bike.BananasCount = 1;

		gui.PeelBomb(0);
		gui.PeelBanana();
		Host.Run(0.2f);

		Assert.True(Thrown(0));
		Assert.Equal(1, bike.Bomb0Count);
		Assert.Equal(1, bike.BananasCount);
	}
}

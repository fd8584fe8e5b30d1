/*
 * Loads level 0 with no tilt and normal time scale and runs one frame. The tests then check the
 * title through the host: the rider's stand animation, Play and Load, the quit panel that Escape
 * shows, the two spawners, the sun's drift and the sky's scrolling.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Level 0, the title, as the example builds it.
/// </summary>
public class TitleTests
{
	public TitleTests()
	{
		Program.RegisterLevels();
		Host.Tilt(0);
		Time.timeScale = 1;
		Host.Load(0);
		Host.Step();
	}

	static int Count(string name)
	{
		int n = 0;
		foreach (GameObject o in Host.Objects)
			if (o.name == name)
				n++;
		return n;
	}

	[Fact]
	public void TheTitleStartsWithPlayShownAndRerollsTheRidersStandEveryThreeToFourSeconds()
	{
		Assert.False(Host.Find("QuitPanel").activeSelf);
		Assert.True(Host.Find("Play").GetComponent<Renderer>().enabled);
		Assert.True(Host.Find("Play").GetComponent<Collider>().enabled);

		Animator rider = Host.Find("Rider").GetComponent<Animator>();
		int stand = rider.GetInteger("Stand");
		float changedAt = Time.time;
		bool changed = false;
		// Over 2000 frames, Stand stays within -2 to 1 and changes at least 2.99 s apart; at least
		// one change is needed to pass.
		for (int frame = 0; frame < 2000; frame++)
		{
			Host.Step();
			Assert.InRange(rider.GetInteger("Stand"), -2, 1);
			if (rider.GetInteger("Stand") != stand)
			{
				Assert.True(Time.time - changedAt > 2.99f);
				stand = rider.GetInteger("Stand");
				changedAt = Time.time;
				changed = true;
			}
		}
		Assert.True(changed);
	}

	[Theory]
	[InlineData("Play")]
	[InlineData("Load")]
	public void TappingPlayOrLoadLoadsTheRide(string button)
	{
		Host.Tap(button);
		Host.Step();

		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void EscapeShowsTheQuitPanelNoHidesItAndYesQuits()
	{
		Host.Escape();
		Assert.True(Host.Find("QuitPanel").activeSelf);
		// While the quit panel shows, the Play renderer is off and tapping Play loads nothing.
		Assert.False(Host.Find("Play").GetComponent<Renderer>().enabled);
		Host.Tap("Play");
		Assert.Equal(0, Application.loadedLevel);

		Host.Tap("No");
		Assert.False(Host.Find("QuitPanel").activeSelf);
		Assert.True(Host.Find("Play").GetComponent<Renderer>().enabled);

		Host.Escape();
		Host.Tap("Yes");
		Assert.True(Host.Quitting);
	}

	[Theory]
	[InlineData("Cracker")]
	[InlineData("Rocket")]
	public void ASpawnerSendsOneCopyUpThenItsEffectThenNothing(string spawner)
	{
		Host.Tap(spawner);
		// One tap makes one shell copy, which climbs; a second tap while it flies adds none. By
		// 1.3 s the shell is destroyed, and the overloaded == makes it equal null. Its effect copy
		// is there then and is gone 1.1 s later.
		GameObject copy = Host.Find(spawner + "Shell(Clone)");
		Vector3 start = copy.transform.position;
		Host.Step();
		Assert.True(copy.transform.position.y > start.y);
		Host.Tap(spawner);
		Assert.Equal(1, Count(spawner + "Shell(Clone)"));

		Host.Run(1.3f);
		Assert.True(copy == null);
		Assert.NotNull(Host.Find(spawner + "Effect(Clone)"));
		Host.Run(1.1f);
		Assert.Null(Host.Find(spawner + "Effect(Clone)"));
	}

	[Fact]
	public void TheSunDriftsUpAndSidewaysAndGoesBackPastMaxYPos()
	{
		Transform sun = Host.Find("Sun").transform;
		Vector3 start = sun.position;
		Host.Step();
		Assert.True(sun.position.y > start.y && sun.position.x > start.x);

		float top = 0;
		// The loop steps until y stops rising. The top passes MaxYPos less one frame's drift of
		// 0.03, and then the sun drops back.
		while (sun.position.y >= top)
		{
			top = sun.position.y;
			Host.Step();
		}
		Assert.True(top > sun.GetComponent<LightMover>().MaxYPos - 0.03f);
		// Back to where it started, one frame's drift below where the test first saw it.
		Assert.Equal(start.y - 0.03f, sun.position.y, 3);
	}

	[Fact]
	public void TheSkysTextureOffsetIsGameTimeTimesItsSpeed()
	{
		Host.Run(1);

		Renderer sky = Host.Find("Sky").GetComponent<Renderer>();
		// The offset is game time times UVSCROOLINGSPEED: after 1 s at a speed of 0.1, it reads
		// 0.1.
		Assert.Equal(Time.time * Host.Find("Sky").GetComponent<UVSCROOLING>().UVSCROOLINGSPEED, sky.material.mainTextureOffset.x, 4);
	}
}

using UnityEngine;

/// <summary>
/// Level 0, the title: Play with its rider, the quit panel, Load, the Cracker and Rocket spawners,
/// the sun and the sky.
/// </summary>
public static class Title
{
	public static void Build()
	{
		GameObject cam = Scene.Make("Main Camera", new Vector3(0, 1, -10));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		AdmofiUIManager ads = Scene.Make("Ads", Vector3.zero).AddComponent<AdmofiUIManager>();

		GameObject rider = Scene.Make("Rider", new Vector3(-2, 0, 0));
		rider.AddComponent<Animator>();
		GameObject quitPanel = Scene.Make("QuitPanel", new Vector3(0, 0, -1));
		Scene.Button("Yes", UIButtonTests.UIButtonType.Yes, new Vector3(-1, 0, -1), quitPanel.transform);
		Scene.Button("No", UIButtonTests.UIButtonType.No, new Vector3(1, 0, -1), quitPanel.transform);
		GameObject playButton = Scene.Make("Play", new Vector3(0, -2, 0));
		playButton.AddComponent<Renderer>();
		Scene.Box(playButton, new Vector3(2, 1, 0.1f));
		play playScript = playButton.AddComponent<play>();
		playScript.anim = rider.GetComponent<Animator>();
		playScript.quitroot = quitPanel;
		playScript.adscript = ads;
		Scene.Button("Load", UIButtonTests.UIButtonType.Load, new Vector3(0, -3.5f, 0));

		Spawner("Cracker", new Vector3(-4, -3, 0), false);
		Spawner("Rocket", new Vector3(4, -3, 0), true);

		GameObject sun = Scene.Make("Sun", new Vector3(-10, 10, 40));
		sun.AddComponent<Light>();
		LightMover mover = sun.AddComponent<LightMover>();
		mover.dir = LightMover.Direction.Left;
		mover.MaxYPos = 15;
		GameObject sky = Scene.Make("Sky", new Vector3(0, 0, 60));
		sky.AddComponent<Renderer>();
		sky.AddComponent<UVSCROOLING>().UVSCROOLINGSPEED = 0.02f;
	}

	/// <summary>
	/// A Button that sends up a copy of its shell (a rocket's shell has a Rigidbody), then its
	/// effect; the templates are kept inactive, as prefabs are not in the scene.
	/// </summary>
	static void Spawner(string name, Vector3 position, bool rocket)
	{
		GameObject o = Scene.Make(name, position);
		Scene.Box(o, Vector3.one);
		Button spawner = o.AddComponent<Button>();
		spawner.prefab = Scene.Make(name + "Shell", position);
		if (rocket)
			spawner.prefab.AddComponent<Rigidbody>();
		spawner.prefab.SetActive(false);
		spawner.Effect = Scene.Make(name + "Effect", position);
		spawner.Effect.AddComponent<Light>();
		spawner.Effect.SetActive(false);
		spawner.createpos = Scene.Make(name + "Start", position + new Vector3(0, 0.5f, 0), o.transform).transform;
		spawner.forcepoint = Scene.Make(name + "Aim", position + new Vector3(0, 10, 5), o.transform).transform;
	}
}

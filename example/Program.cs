// The start: plays Unity's part for one battle royale round. It builds the scene in code from the
// game's own classes, as the scene file would (objects, tags, components, inspector values), then
// runs the stand-in engine's frames for 30 s of game time and prints what happens.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		// Fixes the seed of UnityEngine.Random, so the values drawn from it repeat from run to
		// run.
		UnityEngine.Random.InitState(1);
		// These five are filled in by the scene-building lambda below and read by the round loop
		// after it.
		GlobalPlayerHealth health = null;
		BattleRoyaleManager zone = null;
		ScenePackageManager packages = null;
		HUDManager hud = null;
		PlayManager play = null;
		// Fields set inside build (labels, clips, circles, the zombie's settings) are in place
		// before any Awake or OnEnable runs, because BuildScene wakes the components only after
		// build returns, in the order they were added.
		EngineHost.BuildScene(() =>
		{
			// The MainCamera tag is what lets Camera.main find this camera.
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();

			GameObject game = new GameObject("GameManager");
			game.AddComponent<GameManager>();
			game.AddComponent<VehicleManager>();
			game.AddComponent<GameManagerMenu>();
			hud = game.AddComponent<HUDManager>();
			hud.healthLabel = Label("HealthText");
			play = game.AddComponent<PlayManager>();
			play.deployLabel = Label("DeployText");
			game.AddComponent<MenuManager>().popUpLabel = Label("PopUpText");
			game.AddComponent<AudioManager>();
			game.AddComponent<QualityManager>();
			game.AddComponent<AudioSource>();
			game.AddComponent<GameSoundManager>();

			Place("LevelSpawnPoint", "LevelSpawnPoint", new Vector3(-60f, 0f, -60f));
			Place("LevelSpawnPointT2", "LevelSpawnPointT2", new Vector3(60f, 0f, 60f));
			Place("GlobalMenuLocation", "Untagged", new Vector3(0f, 50f, -300f));
			Place("GlobalMenuLocationT2", "Untagged", new Vector3(0f, 50f, 300f));

			// VehicleManager.Start looks this object up by its Player tag on the first frame.
			GameObject player = new GameObject("Player") { tag = "Player" };
			player.AddComponent<AudioSource>();
			health = player.AddComponent<GlobalPlayerHealth>();
			health.guiHealthOnCamera = new GameObject("GUIHealthOnCamera");
			health.guiHealthOnCamera.AddComponent<GUITexture>().color = new Color(1f, 0f, 0f, 0f);
			// A clip's length is its samples over its frequency: 4000/8000 gives 0.5 s here, and
			// 8000/8000 gives 1 s for the two clips after it.
			health.painLittle = AudioClip.Create("PainLittle", 4000, 1, 8000, false);
			health.painBig = AudioClip.Create("PainBig", 8000, 1, 8000, false);
			health.die = AudioClip.Create("Die", 8000, 1, 8000, false);

			GameObject blood = new GameObject("GUIBloodOnCamera");
			// The overlay starts at alpha 0. Each AddBlood adds amount/maximumBlood, so with the
			// default 100 an amount of 25 takes it to 0.25, and four such calls take it to full
			// opacity.
			blood.AddComponent<GUITexture>().color = new Color(1f, 0f, 0f, 0f);
			blood.AddComponent<BloodOnCamera>();

			// The mode's packages start switched off; the package initializer picks this mode's.
			GameObject brPackage = new GameObject("BRPackage");
			// The package is still inactive when build returns, so BuildScene does not wake the
			// BattleRoyaleManager or its circles. They wake only when something sets the package
			// active.
			brPackage.SetActive(false);
			zone = brPackage.AddComponent<BattleRoyaleManager>();
			zone.outerCircle = Circle("OuterCircle", brPackage);
			zone.stationaryOuterCircle = Circle("StationaryOuterCircle", brPackage);
			zone.innerCircle = Circle("InnerCircle", brPackage);
			GameObject mmoPackage = new GameObject("MMOPackage");
			mmoPackage.SetActive(false);
			// This object is active, so its manager wakes with the rest of the scene.
			packages = new GameObject("ScenePackageManager").AddComponent<ScenePackageManager>();
			packages.referenceBRPackage = brPackage;
			packages.referenceMMOPackage = mmoPackage;

			// The zombie stands at its spawn, on the ground where the player lands.
			GameObject zombie = new GameObject("Zombie");
			// The position is set before the spawn marker is placed, because the marker copies it.
			zombie.transform.position = new Vector3(-52f, 3.75f, -55f);
			zombie.AddComponent<Rigidbody>();
			GameObject model = new GameObject("ZombieModel");
			model.transform.parent = zombie.transform;
			Animation animation = model.AddComponent<Animation>();
			// Animation.Play warns and returns false for a clip name it was not given, so these
			// names must be the ones the zombie's code plays.
			animation.AddClip("Take 001");
			animation.AddClip("Fury");
			animation.AddClip("Idle");
			AIzombie ai = zombie.AddComponent<AIzombie>();
			ai.spawn = Place("ZombieSpawn", "Untagged", zombie.transform.position).transform;
			ai.anim = model;
			ai.enemySkinMeshR = model.AddComponent<SkinnedMeshRenderer>();
			ai.speed = 3f;
			ai.rotationSpeed = 5f;
		});

		// The first frame calls Start on every live script. That is when VehicleManager fills
		// currentFPSPlayer from the Player tag, which the printout below needs. Time.time is 0.02
		// after this frame.
		EngineHost.Frame();
		GameManager.currentGameMode = GameManager.GameModeTypes.FFA;
		// Runs with the mode already FFA and after every active script has started.
		packages.PackageInitializer();
		Console.WriteLine("Round starts: player at " + VehicleManager.currentFPSPlayer.transform.position + ", zone radius " + Radius(zone.outerCircle));

		// Each flag makes its event fire once: the next zone is shown at 2 s and the shrink starts
		// at 4 s.
		bool zoneShown = false, zoneShrinking = false, dead = false;
		// Status lines come every 3 s of game time from 3 s on; nextReport advances by 3 each time
		// one prints.
		float nextReport = 3f;
		// At 0.02 s a frame this is about 1500 frames.
		while (Time.time < 30f)
		{
			if (!zoneShown && Time.time >= 2f)
			{
				zoneShown = true;
				zone.UpdateAllCircles(120f, new Vector3(80f, 0f, 80f), 8f);
				Console.WriteLine(Stamp() + "next zone shown: radius " + Radius(zone.innerCircle) + " at " + zone.innerCircle.transformCache.position);
			}
			if (!zoneShrinking && Time.time >= 4f)
			{
				zoneShrinking = true;
				zone.ShrinkSafeAreaCircle();
				Console.WriteLine(Stamp() + "zone shrinks over 8 s");
			}
			EngineHost.Frame();
			// hitPoints is static; only a value below zero counts as a death here, and the dead
			// flag keeps the message to once per death.
			if (!dead && GlobalPlayerHealth.hitPoints < 0)
			{
				dead = true;
				Console.WriteLine(Stamp() + "player died; " + play.deployLabel.text);
			}
			// The player presses deploy as soon as it is allowed.
			if (dead && Time.time >= GameManager.lastSpawnTime)
			{
				// dead is cleared before the respawn so that the check above can catch the next
				// death. SpawnPlayer runs on the first frame whose time reaches lastSpawnTime.
				dead = false;
				health.SpawnPlayer();
				Console.WriteLine(Stamp() + "player respawned at " + VehicleManager.currentFPSPlayer.transform.position);
			}
			if (Time.time >= nextReport)
			{
				nextReport += 3f;
				Console.WriteLine(Stamp() + "HUD health " + hud.healthLabel.text + (health.isAlive ? ", alive" : ", not alive") + ", zone radius " + Radius(zone.outerCircle));
			}
		}
		// Lists, in order, every message sent through GameServer.Send while it was connected.
		Console.WriteLine("The server received " + GameServer.received.Count + " messages: " + string.Join(", ", GameServer.received));
	}

	/// <summary>
	/// For example, a time of 4 formats as "4.0", is padded to " 4.0", and gives "t= 4.0s  "; 12.5
	/// gives "t=12.5s  ".
	/// </summary>
	static string Stamp() => "t=" + Time.time.ToString("0.0").PadLeft(4) + "s  ";

	/// <summary>
	/// Half the x scale: the 400 each circle starts with reads "200", since the format keeps no
	/// decimals.
	/// </summary>
	static string Radius(CircleController circle) => (circle.transformCache.localScale.x / 2f).ToString("0");

	/// <summary>
	/// The label's text stays empty until the game's code writes to it.
	/// </summary>
	static TextMesh Label(string name) => new GameObject(name).AddComponent<TextMesh>();

	static GameObject Place(string name, string tag, Vector3 position)
	{
		GameObject marker = new GameObject(name) { tag = tag };
		marker.transform.position = position;
		return marker;
	}

	static CircleController Circle(string name, GameObject package)
	{
		GameObject circle = new GameObject(name);
		// Parented under the package, the circle is inactive in the hierarchy while the package
		// is, and it wakes with the package.
		circle.transform.parent = package.transform;
		// Only x is read back as the diameter; z stays 1.
		circle.transform.localScale = new Vector3(400f, 400f, 1f);
		CircleController controller = circle.AddComponent<CircleController>();
		// The radius and position printouts read these caches, so they must point at this circle's
		// own object and transform.
		controller.gameObjectCache = circle;
		controller.transformCache = circle.transform;
		return controller;
	}
}

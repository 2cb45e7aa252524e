/*
 * Exercises the local player's health, spawn and death flow, the third-person soldier's animation
 * with its distance-based LOD and footstep audio, and the arms' breathing animation against a
 * simulated engine. Spawnable builds a game with a player plus per-team spawn and menu points and
 * is shared by the health tests. Soldier builds an animated soldier 50 units from a given player
 * and is shared by the animation and sound tests. Static game state such as ping, team and sound
 * volume is set before the method under test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : EngineTest
{
	/// <summary>
	/// Spawn points are tagged per team, at (10,0,20) and (-10,0,-20), and the menu locations sit
	/// at z -300 and +300, so each position assert shows which one was chosen. The short run lets
	/// the components start before the test drives them.
	/// </summary>
	static GlobalPlayerHealth Spawnable()
	{
		GlobalPlayerHealth health = null;
		EngineHost.BuildScene(() =>
		{
			Game();
			health = Player(Vector3.zero);
			health.GetComponent<AudioSource>().volume = 0.5f;
			Obj("LevelSpawnPoint", new Vector3(10f, 0f, 20f), "LevelSpawnPoint");
			Obj("LevelSpawnPointT2", new Vector3(-10f, 0f, -20f), "LevelSpawnPointT2");
			Obj("GlobalMenuLocation", new Vector3(0f, 50f, -300f));
			Obj("GlobalMenuLocationT2", new Vector3(0f, 50f, 300f));
		});
		Run(0.02f);
		return health;
	}

	/// <summary>
	/// A 4000-sample mono clip at 8000 Hz, so each test clip lasts half a second.
	/// </summary>
	static AudioClip Clip(string name) => AudioClip.Create(name, 4000, 1, 8000, false);

	[Fact]
	public void PlayerHealth_SpawnsTakesDamageWithPain_LivesAtZero_DiesBelowIt_IgnoresHitsWhileDead_AndWaitsToDeploy()
	{
		GameManager.yourPing = 250f;
		GlobalPlayerHealth health = Spawnable();
		health.painLittle = Clip("PainLittle");
		health.painBig = Clip("PainBig");
		health.die = Clip("Die");
		// Spawning at the team-1 point lifts y by 3.75, so (10,0,20) becomes (10,3.75,20).
		health.SpawnPlayer();
		Assert.Equal(new Vector3(10f, 3.75f, 20f), health.transform.position);
		Assert.Equal(("100", VehicleManager.VehicleTypes.Soldier), (HUDManager.instance.healthLabel.text, VehicleManager.currentVehicleType));

		// 75 damage from 100 leaves 25 and plays the little pain clip; after one frame the damage
		// overlay's alpha reads 0.75.
		health.SendMessage("PlayerDamage", 75);
		Assert.Equal("25", HUDManager.instance.healthLabel.text);
		Assert.Equal((health.painLittle, 1f), health.GetComponent<AudioSource>().played.Single());
		Run(0.02f);
		Assert.Equal(0.75f, health.guiHealthOnCamera.GetComponent<GUITexture>().color.a, 3);

		// Exactly zero hit points still counts as alive. The next 30 takes it to -30 and kills,
		// and a further 30 while dead leaves -30 unchanged.
		health.SendMessage("PlayerDamage", 25);
		Assert.True(health.isAlive);
		health.SendMessage("PlayerDamage", 30);
		Assert.False(health.isAlive);
		health.SendMessage("PlayerDamage", 30);
		Assert.Equal(-30f, GlobalPlayerHealth.hitPoints);
		// Death sends the respawn, kill and dead-controls messages in this order, sets the vehicle
		// type to None with weapon 1, moves to the team-1 menu location and puts the next deploy
		// 3.5 s ahead.
		Assert.Equal(new[] { "PlayerHasRespawned", "IWasKilledByZombie 999", "SetDeadControls" }, GameServer.received);
		Assert.Equal((VehicleManager.VehicleTypes.None, 1), (VehicleManager.currentVehicleType, VehicleManager.thisInstance.currentWeapon));
		Assert.Equal(new Vector3(0f, 50f, -300f), health.transform.position);
		Assert.Equal(Time.time + 3.5f, GameManager.lastSpawnTime, 3);
		Assert.Equal("DEPLOY IN 3.5s", PlayManager.instance.deployLabel.text);
		Assert.NotNull(GameObject.Find("One shot audio"));

		// Respawning restores 100 hit points, but isAlive stays false at first and is true only
		// after 1.1 s of run time.
		health.SpawnPlayer();
		Assert.Equal((100f, false), (GlobalPlayerHealth.hitPoints, health.isAlive));
		Run(1.1f);
		Assert.True(health.isAlive);
	}

	[Fact]
	public void SpawnAndMenuSpot_FollowTheTeam_EditorPointsOnAnEditorServer_ZeroTenZeroWithoutPoints()
	{
		GlobalPlayerHealth health = Spawnable();
		// Team 2 selects the T2 spawn point and the second menu location.
		GameManager.myTeamID = 2;
		health.SpawnPlayer();
		Assert.Equal(new Vector3(-10f, 3.75f, -20f), health.transform.position);
		health.Die();
		Assert.Equal(new Vector3(0f, 50f, 300f), health.transform.position);

		// On an editor server the team points are ignored. With no editor point the player goes to
		// (0,10,0); with an editor-tagged point at (5,1,5) it goes there plus 3.75 in y.
		GameManager.isEditorServer = true;
		health.SpawnPlayer();
		Assert.Equal(new Vector3(0f, 10f, 0f), health.transform.position);
		Obj("EditorSpawnPoint", new Vector3(5f, 1f, 5f), "MEditSpawnPointM");
		health.SpawnPlayer();
		Assert.Equal(new Vector3(5f, 4.75f, 5f), health.transform.position);
	}

	[Fact]
	public void SetHealth_FromTheServer_IsSilentAtFullHealth_AndPlaysBigPainBelowFifty()
	{
		GlobalPlayerHealth health = Spawnable();
		health.painLittle = Clip("PainLittle");
		health.painBig = Clip("PainBig");
		AudioSource source = health.GetComponent<AudioSource>();
		// At 100 nothing plays; at 40, under 50, the big pain clip plays and the label shows the
		// new value.
		health.SetHealth(100);
		Assert.Empty(source.played);
		health.SetHealth(40);
		Assert.Same(health.painBig, source.played.Single().clip);
		Assert.Equal("40", HUDManager.instance.healthLabel.text);
	}

	/// <summary>
	/// Clip names in the order the animation fields are assigned from them below.
	/// </summary>
	static readonly string[] clips = { "Idle", "StandingFire", "Walk", "WalkFire", "Run", "RunFire" };

	/// <summary>
	/// Sets the given object as the current first-person player before building, so distance checks
	/// measure from it. Both LOD models get all six clips, so whichever is active can play any
	/// state.
	/// </summary>
	static AnimationC Soldier(GameObject player)
	{
		VehicleManager.currentFPSPlayer = player;
		AnimationC animation = null;
		EngineHost.BuildScene(() =>
		{
			GameObject soldier = Obj("Soldier", new Vector3(0f, 0f, 50f));
			QuickLODController2 lod = soldier.AddComponent<QuickLODController2>();
			lod.lod0 = Obj("Lod0", parent: soldier);
			lod.lod1 = Obj("Lod1", parent: soldier);
			lod.useLOD = true;
			foreach (GameObject model in new[] { lod.lod0, lod.lod1 })
			{
				Animation clipsOfModel = model.AddComponent<Animation>();
				foreach (string clip in clips)
				{
					clipsOfModel.AddClip(clip);
				}
			}
			NetworkPlayerSounds sounds = soldier.AddComponent<NetworkPlayerSounds>();
			sounds.footAudioSource = soldier.AddComponent<AudioSource>();
			sounds.sandSteps = new[] { Clip("Sand") };
			sounds.m4ShootingSound = Clip("M4");
			animation = soldier.AddComponent<AnimationC>();
			animation.networkPlayerSounds = sounds;
			animation.quickLODController2 = lod;
			animation.lod0 = lod.lod0;
			animation.lod1 = lod.lod1;
			animation.idle = clips[0];
			animation.standingFire = clips[1];
			animation.walk = clips[2];
			animation.walkFire = clips[3];
			animation.run = clips[4];
			animation.runFire = clips[5];
		});
		return animation;
	}

	[Fact]
	public void PlayerAnimation_CrossFadesTheStateOnTheCurrentLod_WhichFollowsDistanceOnceASecond()
	{
		GameObject player = Obj("Player", Vector3.zero, "Player");
		AnimationC animation = Soldier(player);
		// The soldier is 50 units from the player, which leaves only lod1 active.
		Run(0.02f);
		Assert.Equal((false, true), (animation.lod0.activeSelf, animation.lod1.activeSelf));
		animation.SetWalkingState();
		animation.AnimationUpdate();
		Assert.True(animation.lod1.GetComponent<Animation>().IsPlaying("Walk"));
		// Shooting state 1 combined with stopping switches the cross-fade to the standing-fire
		// clip on the active model.
		animation.SetShootingState(1);
		animation.StopMoving();
		Assert.True(animation.lod1.GetComponent<Animation>().IsPlaying("StandingFire"));

		// At 20 units the switch to lod0 waits for the once-a-second distance check: it has not
		// happened after 0.5 s and is done after 1.1 s.
		player.transform.position = new Vector3(0f, 0f, 30f);
		Run(0.5f);
		Assert.False(animation.lod0.activeSelf);
		Run(0.6f);
		Assert.Equal((true, false), (animation.lod0.activeSelf, animation.lod1.activeSelf));
		// At 350 units both models are hidden. The state logic still picks RunFire, because the
		// shooting state set earlier is kept.
		player.transform.position = new Vector3(0f, 0f, 400f);
		Run(1.1f);
		Assert.Equal((false, false), (animation.lod0.activeSelf, animation.lod1.activeSelf));
		animation.SetRunningState();
		animation.AnimationUpdate();
		Assert.Equal("RunFire", animation.currentAnimationPlaying);
	}

	[Fact]
	public void FootstepsAndShots_PlayAtAThirdOfSoundVolume_StepsEvery035sWalkingAnd029sRunning()
	{
		// A sound volume of 0.9 gives 0.3 on each footstep and each shot.
		GameManager.soundVolume = 0.9f;
		AnimationC animation = Soldier(Obj("Player", Vector3.zero, "Player"));
		AudioSource feet = animation.networkPlayerSounds.footAudioSource;
		// 0.6 s of run time lets startup settle before steps are measured.
		Run(0.6f);
		animation.SetWalkingState();
		animation.AnimationUpdate();
		Assert.InRange(StepGap(feet), 0.35f, 0.36f);
		Assert.Equal(0.3f, feet.played.Last().volume, 3);
		animation.SetRunningState();
		animation.AnimationUpdate();
		Assert.InRange(StepGap(feet), 0.29f, 0.30f);

		// Shots go through the same foot audio source at the same one-third volume.
		animation.networkPlayerSounds.OnShooting();
		Assert.Same(animation.networkPlayerSounds.m4ShootingSound, feet.played.Last().clip);
		Assert.Equal(0.3f, feet.played.Last().volume, 3);
	}

	/// <summary>
	/// Advances 2 ms frames until three new sounds have played, then returns the gap between the
	/// second and third. The first step can fall anywhere in an interval that is already running,
	/// so its gap is not used. The 2 ms frame is why the expected ranges are 0.01 wide.
	/// </summary>
	static float StepGap(AudioSource feet)
	{
		float[] stepTimes = new float[3];
		for (int steps = 0, played = feet.played.Count; steps < 3; EngineHost.Frame(0.002f))
		{
			if (feet.played.Count > played)
			{
				played = feet.played.Count;
				stepTimes[steps++] = Time.time;
			}
		}
		return stepTimes[2] - stepTimes[1];
	}

	[Fact]
	public void Breath_CrossFadesIdleBreathWhileFire2IsHeld_ElsePlaysItsClip()
	{
		// The draw clip plays first; holding Fire2 for a frame switches to the idle breath clip.
		GameObject arms = Obj("Arms");
		Animation animation = arms.AddComponent<Animation>();
		animation.AddClip("DrawUnsil");
		animation.AddClip("IdleBreath");
		arms.AddComponent<BreathAnim>();
		Run(0.02f);
		Assert.True(animation.IsPlaying("DrawUnsil"));
		Input.heldButtons.Add("Fire2");
		Run(0.02f);
		Assert.True(animation.IsPlaying("IdleBreath"));
	}
}

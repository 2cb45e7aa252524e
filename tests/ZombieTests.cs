/*
 * Builds a small scene (game, player, camera blood overlay, body prefab and zombie), then runs the
 * engine for set spans of time and checks the zombie's life cycle. Each test calls Zombie first,
 * and it resets player health after the build. One test follows damage, death into a body and
 * respawn once the player leaves; the other checks the zombie's animations against player
 * distance.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ZombieTests : EngineTest
{
	static AIzombie Zombie(Vector3 spawnAt, Vector3 playerAt)
	{
		AIzombie zombie = null;
		EngineHost.BuildScene(() =>
		{
			Game();
			Player(playerAt);
			GameObject blood = Obj("GUIBloodOnCamera");
			blood.AddComponent<GUITexture>();
			blood.AddComponent<BloodOnCamera>();
			GameObject body = Obj("ZombieBody");
			body.AddComponent<Rigidbody>();
			GameObject zombieObject = Obj("Zombie", spawnAt);
			zombieObject.AddComponent<Rigidbody>();
			GameObject model = Obj("Model", parent: zombieObject);
			Animation animation = model.AddComponent<Animation>();
			// These three clip names are the states the second test checks with IsPlaying.
			new[] { "Take 001", "Fury", "Idle" }.ToList().ForEach(animation.AddClip);
			zombie = zombieObject.AddComponent<AIzombie>();
			zombie.spawn = Obj("ZombieSpawn", spawnAt).transform;
			zombie.anim = model;
			zombie.enemySkinMeshR = model.AddComponent<SkinnedMeshRenderer>();
			zombie.speed = 3f;
			zombie.rotationSpeed = 5f;
			zombie.deadReplacement = body;
			zombie.detonationDelay = 0.5f;
		});
		// Set after the build so each test starts at full health; the strike check reads the loss.
		GlobalPlayerHealth.hitPoints = 100f;
		return zombie;
	}

	[Fact]
	public void Zombie_ChasesClose_TakesDamage_DiesIntoABody_AndRespawnsOnceOutOfSight()
	{
		AIzombie zombie = Zombie(new Vector3(12.7f, 0.2f, -3.9f), new Vector3(12.7f, 0.2f, 6f));
		Run(0.02f);
		// The name holds the spawn position cut toward zero: 12.7, 0.2 and -3.9 give 12, 0 and -3.
		Assert.Equal("x12|y0|z-3", zombie.name);
		Assert.True(zombie.enemySkinMeshR.enabled && !zombie.GetComponent<Rigidbody>().isKinematic);
		Run(3f);

		zombie.SendMessage("ApplyDamage", 30f);
		Assert.Equal((70f, "ApplyDamageToMob x12|y0|z-3"), (zombie.hitPoints, GameServer.received.Last()));
		Assert.Equal(1f, GameObject.Find("GUIBloodOnCamera").GetComponent<GUITexture>().color.a);
		GameObject head = Obj("Head", parent: zombie.gameObject);
		head.AddComponent<AIdamageHEAD>().zombieTransform = zombie.transform;
		head.SendMessage("ApplyDamage", 1f);
		// The hit points go from 70 to -30, so this 1-point head hit takes 100 off the zombie.
		Assert.Equal((-30f, "KilledMob x12|y0|z-3"), (zombie.hitPoints, GameServer.received.Last()));

		// Waits past the 0.5 s detonationDelay.
		Run(0.6f);
		Assert.False(zombie.gameObject.activeSelf);
		Assert.Equal(zombie.spawn.position, zombie.transform.position);
		Assert.NotNull(GameObject.Find("ZombieBody(Clone)"));
		Run(2f);
		Assert.Null(GameObject.Find("ZombieBody(Clone)"));
		// The player is still 10 units away, so the zombie stays down.
		Run(6.5f);
		Assert.False(zombie.gameObject.activeSelf);
		VehicleManager.currentFPSPlayer.transform.position = new Vector3(200f, 0f, 0f);
		Run(3.1f);
		Assert.Equal((true, 100f), (zombie.gameObject.activeSelf, zombie.hitPoints));
	}

	[Fact]
	public void ZombieState_ReturnsWhenThePlayerIsBeyondSight_IdlesAtSpawn_ChasesInSight_StrikesOnceASecondInReach()
	{
		AIzombie zombie = Zombie(Vector3.zero, new Vector3(0f, 0f, 40f));
		Animation animation = zombie.anim.GetComponent<Animation>();
		// Puts the zombie 5 units off its spawn while the player is 40 away, so it walks back,
		// then idles.
		zombie.transform.position = new Vector3(0f, 0f, 5f);
		Run(0.02f);
		Assert.True(animation.IsPlaying("Take 001"));
		Run(3f);
		Assert.True(animation.IsPlaying("Idle"));
		Assert.InRange(zombie.transform.position.z, 0f, 2f);

		Transform player = VehicleManager.currentFPSPlayer.transform;
		player.position = new Vector3(0f, 0f, 15f);
		float before = Vector3.Distance(player.position, zombie.transform.position);
		Run(1f);
		Assert.True(animation.IsPlaying("Take 001"));
		Assert.True(Vector3.Distance(player.position, zombie.transform.position) < before - 1f);

		// In reach, 2.5 s of strikes should leave the player between 70 and 80.
		player.position = zombie.transform.position + new Vector3(0f, 0f, 1.5f);
		Run(2.5f);
		Assert.True(animation.IsPlaying("Fury"));
		Assert.InRange(GlobalPlayerHealth.hitPoints, 70f, 80f);
	}
}

/*
 * Tracks the local player's health in a static value mirrored to the HUD, and runs the hurt, death
 * and respawn sequence. PlayerDamage and SetHealth lower or set hitPoints and play pain sounds
 * with a cooldown. Damage that pushes health below zero reports the kill and calls Die. Die delays
 * respawning based on ping, switches to dead controls and parks the player at the team's menu
 * location. SpawnPlayer restores full health and moves the player to a random team spawn point,
 * while FixedUpdate fades an overlay according to missing health.
 */
using UnityEngine;
using System.Collections;

public class GlobalPlayerHealth : MonoBehaviour {

	private Transform levelSpawnTransform;

	public bool isAlive = true;
	public float maximumHitPoints = 100f;
	public float regenerationSpeed = 10f;
	private GameObject playerIOClient;
	public AudioClip painLittle;
	public AudioClip painBig;

	public AudioClip die;
	/// <summary>
	/// Time before which no new pain sound may start. The starting value of -1 lets the first hit
	/// play a sound.
	/// </summary>
	private float gotHitTimer = -1;

	public Rigidbody deadReplacement;

	private float healthGUIWidth = 100f;

	public GameObject guiHealthOnCamera;
	private Color tempColor;

	public static GlobalPlayerHealth instance;

	private GameObject globalMenuLocation;
	private Transform globalMenuLocationTF;

	private static float _hitPoints = 0;
	/// <summary>
	/// Every assignment, including -= in PlayerDamage, pushes the new value to the HUD as text when
	/// a HUDManager exists.
	/// </summary>
	public static float hitPoints
	{
		get { return _hitPoints; }
		set
		{
			_hitPoints = value;
			
			if(HUDManager.instance!=null)
			{
				HUDManager.instance.SetHealth(value.ToString());
			}

		}
	}
	
	
	void Start () {
		instance=this;
		playerIOClient=GameManager.instance.gameObject;

			
	}

	void Awake()
	{
			// Needs GameManager.instance to be set already. Start assigns the same value again and
			// also sets instance.
			playerIOClient=GameManager.instance.gameObject;
		
	}

	public int gameMode = 1;
	void SetGameMode(int passedGameMode)
	{
		
		gameMode = passedGameMode;
		
	}

	void SetPlayerDamageID(string passedPlayerID)
	{
	}

	/// <summary>
	/// Ignored while not alive, which includes the first second after SpawnPlayer.
	/// </summary>
	void PlayerDamage(int damage)
	{
		
		if(isAlive)
		{
	
			if(hitPoints<0)
			{
				return;
			}

			// A hit that lands exactly on 0 does not kill. Only a value below zero triggers death
			// below.
			hitPoints-=damage;
			GameManagerMenu.lastHPTime=Time.time;
			if(Time.time > gotHitTimer)
			{
				if(painBig!=null && painLittle!=null)
				{
					// The big pain sound plays below 20 percent of maximum or for a hit above 100.
					// For example, a maximum of 100 and 15 health left after the hit gives the big
					// sound.
					if(hitPoints<(maximumHitPoints*0.2) || damage>100)
					{
						// The volume scale is 1 divided by the source volume, which cancels the
						// source's own volume so the clip plays at unit level.
						GetComponent<AudioSource>().PlayOneShot(painBig, 1.0f/GetComponent<AudioSource>().volume);
						// Cooldown before the next pain sound is a random 2 to 3 times the clip
						// length.
						gotHitTimer = Time.time + Random.Range(painBig.length*2,painBig.length*3);
					}
					else
					{
						GetComponent<AudioSource>().PlayOneShot(painLittle, 1.0f/GetComponent<AudioSource>().volume);
						gotHitTimer = Time.time + Random.Range(painLittle.length*2,painLittle.length*3);
					}
				}
			}
			// Tells the GameManager object about the death and then runs the local death sequence.
			if(hitPoints<0)
			{
				playerIOClient.SendMessage("IWasKilledByZombie", "999");
				Die();	
			}
		}
	}


	/// <summary>
	/// Sets health directly without triggering death, and plays a pain sound based only on the new
	/// value.
	/// </summary>
	public void SetHealth(int passedHealth)
	{
		hitPoints=passedHealth;

			GameManagerMenu.lastHPTime=Time.time;
			if(Time.time > gotHitTimer)
			{
				if(painBig!=null && painLittle!=null)
				{
					// Below 50 plays the big sound. Above 50 but not exactly 100 plays the small
					// one. Exactly 50 or 100 plays nothing.
					if(hitPoints<50f)
					{
						GetComponent<AudioSource>().PlayOneShot(painBig, 1.0f/GetComponent<AudioSource>().volume);
						gotHitTimer = Time.time + Random.Range(painBig.length*2,painBig.length*3);
					}
					else if(hitPoints>50f && hitPoints!=100f)
					{
						GetComponent<AudioSource>().PlayOneShot(painLittle, 1.0f/GetComponent<AudioSource>().volume);
						gotHitTimer = Time.time + Random.Range(painLittle.length*2,painLittle.length*3);
					}
				}
			}

	}

	/// <summary>
	/// Order matters: spawn timing is blocked first, then the vehicle is cleared, the player is
	/// marked dead, moved to the menu location and the deploy text is refreshed.
	/// </summary>
	public void Die()
	{

		if(VehicleManager.thisInstance!=null)
		{

			Debug.Log("Die GameManager.currentGameMode = "+GameManager.currentGameMode);



			// SurvivalMMO, COOPSurvivalMMO and FFA respawn with weapon slot 1. Every other mode
			// uses slot 0.
			if(
				GameManager.currentGameMode==GameManager.GameModeTypes.SurvivalMMO ||
				GameManager.currentGameMode==GameManager.GameModeTypes.COOPSurvivalMMO ||
				GameManager.currentGameMode==GameManager.GameModeTypes.FFA
				)
			{
				VehicleManager.thisInstance.currentWeapon=1;
			}
			else
			{
				VehicleManager.thisInstance.currentWeapon=0;
			}
		}

		GameManager.allowedToSpawn=false;

		// Respawn delay is ping/100 + 1, never less than 2. A ping of 50 is clamped to 2 and a
		// ping of 400 gives 5.
		GameManager.spawnFrequency=(GameManager.yourPing/100)+1;
		if(GameManager.spawnFrequency<2)
		{
			GameManager.spawnFrequency=2;
		}

		GameManager.lastSpawnTime=Time.time+GameManager.spawnFrequency;

		// Sent by message to the GameManager object rather than by a direct call.
		playerIOClient.SendMessage("SetVehicleType", VehicleManager.VehicleTypes.None);

		isAlive = false;
		
		playerIOClient.SendMessage("SetDeadControls");
		
		// This runs before the death sound, so the sound plays at the menu location the player has
		// just been moved to.
		SetGlobalMenuPosition();
		
		PlayManager.instance.UpdateDeployText();
		
		if(die!=null)
		{
			AudioSource.PlayClipAtPoint(die, VehicleManager.currentFPSPlayer.transform.position);
		}
	}
	
	/// <summary>
	/// Team 1 uses GlobalMenuLocation and every other team uses GlobalMenuLocationT2. Each call
	/// looks the object up by name.
	/// </summary>
	public void SetGlobalMenuPosition()
	{
		if(GameManager.myTeamID==1)
		{
			globalMenuLocation = GameObject.Find("GlobalMenuLocation");	
		}
		else
		{
			globalMenuLocation = GameObject.Find("GlobalMenuLocationT2");
		}

		globalMenuLocationTF = globalMenuLocation.transform;

		VehicleManager.currentFPSPlayer.transform.position=globalMenuLocationTF.position;
		VehicleManager.currentFPSPlayer.transform.rotation=globalMenuLocationTF.rotation;
		
	}
	
	/// <summary>
	/// Health is reset before the move, but isAlive stays false until SetAlive finishes one second
	/// later.
	/// </summary>
	public void SpawnPlayer()
	{
		playerIOClient.SendMessage("PlayerHasRespawned");
			
		hitPoints = maximumHitPoints;
			
		GameManagerMenu.lastHPTime=Time.time;
		GameObject[] spawnPoints;

		// An editor server uses MEditSpawnPointM points. Otherwise the tag depends on whether the
		// team is 1 or not.
		if(GameManager.isEditorServer)
		{
			spawnPoints = GameObject.FindGameObjectsWithTag("MEditSpawnPointM");
		}
		else
		{
			if(GameManager.myTeamID==1)
			{
				spawnPoints = GameObject.FindGameObjectsWithTag("LevelSpawnPoint");
			}
			else
			{
				spawnPoints = GameObject.FindGameObjectsWithTag("LevelSpawnPointT2");
			}
		}
		
		// Worked out before the length check. It is used only when at least one spawn point
		// exists.
		int randomSpawnPoint = Random.Range(0,spawnPoints.Length);
		
		if(spawnPoints.Length>0)
		{
			levelSpawnTransform=spawnPoints[randomSpawnPoint].transform;
			Vector3 tempVector3=levelSpawnTransform.position;
			// Lifts the player 3.75 units above the spawn marker.
			tempVector3.y+=3.75f;
			VehicleManager.currentFPSPlayer.transform.position=tempVector3;
			VehicleManager.currentFPSPlayer.transform.rotation=levelSpawnTransform.rotation;
			
			StartCoroutine(SetAlive());
		}
		else
		{
			// Fallback spawn at (0,10,0) with no rotation when no tagged points are found.
			Debug.Log("No Spawn Points, Spawning at 0,10,0");
			Vector3 position = new Vector3(0,10,0);
			Quaternion rotation = Quaternion.identity;
			VehicleManager.currentFPSPlayer.transform.position=position;
			VehicleManager.currentFPSPlayer.transform.rotation=rotation;
			StartCoroutine(SetAlive());
		}
	}
	
	IEnumerator SetAlive()
	{
		yield return new WaitForSeconds(1);
		isAlive = true;
	}
       
        

	void FixedUpdate()
	{
		if(GameManager.allowHealthIndicator)
		{
			tempColor=guiHealthOnCamera.GetComponent<GUITexture>().color;
			if(hitPoints<100 && hitPoints>0)
			{
				guiHealthOnCamera.GetComponent<GUITexture>().enabled=true;
				// Overlay alpha is 1 minus the health fraction. For example, 25 of 100 health
				// gives an alpha of 0.75.
				tempColor.a=((hitPoints/maximumHitPoints)*-1)+1;
				guiHealthOnCamera.GetComponent<GUITexture>().color=tempColor;
			}
			
			if(hitPoints<=0)
			{
				guiHealthOnCamera.GetComponent<GUITexture>().enabled=false;
		
				tempColor.a=0;
				guiHealthOnCamera.GetComponent<GUITexture>().color=tempColor;
			}
		}


		// Hidden at 100 or more even when the health indicator is turned off.
		if(hitPoints>=100)
		{
			guiHealthOnCamera.GetComponent<GUITexture>().enabled=false;
		}

	}
}

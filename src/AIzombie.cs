/*
 * Runs a spawn-anchored enemy each frame. Update picks the current victim, then uses the
 * horizontal distance to the spawn and the full distance to the victim to choose return, chase,
 * attack or idle, and moves the transform directly. Rendering and rigidbody physics are switched
 * off beyond quality-scaled ranges, through setters that act only on a change. Hits arrive by
 * SendMessage. At zero hit points a delayed Detonate leaves a corpse, hides the object at its
 * spawn, and starts a respawn loop that waits until the victim is out of range or a network hit
 * forces it.
 */
using UnityEngine;

/// <summary>
/// Spawn-anchored monster driven by an integer status: idle, return, chase or attack.
/// </summary>
[System.Serializable]
public class AIzombie : MonoBehaviour 
{
	public Transform spawn;
	public Transform victimTransform;
	public GameObject victimGameObject;
	public Transform victimInitialTranform;
	public GameObject victimInitialGameObject;
	/// <summary>
	/// Set in Start from the spawn coordinates truncated to ints: a spawn at (12.7, 0.2, -3.9)
	/// gives "x12|y0|z-3".
	/// </summary>
	public string enemyID;
	public int dollarValue = 50;	
	private Transform myTransform = null;		
	private float currentDistanceToUpdate;
	private float currentChaseDistance;
	private float currentVisibilityDistance;
	private float currentZombieSeeDistanceAfterShot;
	
	/// <summary>
	/// Overwritten in Update with the distance to the victim, and used for state choice and blood
	/// scaling.
	/// </summary>
	public float aggroFromPlayer = 71.0f;
	public ParticleEmitter particle;
	private GameObject bloodGUI;
	public float speed;
	public float rotationSpeed;
	public float zombieSeeDistance = 20.0f;
	/// <summary>
	/// Replaced in Start by visibilityDistance; Update adds 100 to it to get the radius used after
	/// a local hit.
	/// </summary>
	private float zombieSeeDistanceAfterShot = 60.0f;
	/// <summary>
	/// Detection radius in use. A local hit widens it, and returning to spawn or respawning
	/// restores zombieSeeDistance.
	/// </summary>
	private float zombieSeeDistanceCurrent = 20.0f;
	public float chaseDistance = 30.0f;	
	public float attackDistance = 2.0f;	
	public float visibilityDistance = 70.0f;
	public int damage = 0;
	public int dice = 3;
	public int baseDamage = 3;
	
	private const int idle = 0;
	private const int returnToSpawn = 1;
	private const int chasePlayer = 2;	
	private const int attackPlayer = 3;	
	private const int dead = 4;
	private int status = returnToSpawn;		// changes through time
	/// <summary>
	/// Whole seconds of Time.time. Attacks fire only when this differs from savedTime, so at most
	/// one fires per second.
	/// </summary>
	private int seconds = 0;	// changes through time
	private int savedTime = 0;
	
	public GameObject anim;
	public float maximumHitPoints = 100.0f;
	public float hitPoints = 100.0f;
	public GameObject deadReplacement = null;			// Will be instanciate on Detonate
	
	private float gotHitTimer = -1.0F;
	public float detonationDelay;
	public Transform explosion = null;
	
	public SkinnedMeshRenderer enemySkinMeshR;
	
	public AudioClip hit;
	public AudioSource zombieAudio;
	private bool currentAudio = true;
	/// <summary>
	/// Starts false, so a first call with false does nothing. The rigidbody keeps its inspector
	/// kinematic setting until physics is enabled once.
	/// </summary>
	private bool currentPhysics;
	private bool currentVisibility;
	/// <summary>
	/// True while the respawn loop is polling. AllowRespawn checks it so only one loop runs.
	/// </summary>
	private bool waitAndRespawn;
	/// <summary>
	/// Set by a network hit during the respawn wait; the next loop pass then respawns at once.
	/// </summary>
	private bool forceRespawn;
	
	private GameObject deadBody = null;	
	private int destroyDeadSeconds = 2;
	private int respawnSeconds = 8;
	/// <summary>
	/// Guards the death path, so several lethal hits lead to a single Detonate.
	/// </summary>
	private bool isAlive = true;
	
	private GameObject playerIOClient;
	
	/// <summary>
	/// Base radius around the spawn beyond which the enemy is hidden and stops acting.
	/// </summary>
	private int distanceToUpdate = 150;
	private float npcDistance = 999;
	
	private float updateFrequency = 1.0F;
	private float lastTime = -1.0F;
	
	void Start () 
	{		
		myTransform = transform;
	
		int cx = (int)spawn.transform.position.x;
		int cy = (int)spawn.transform.position.y;
		int cz = (int)spawn.transform.position.z;	      
	    enemyID = "x" + cx.ToString() + "|y" + cy.ToString() + "|z" + cz.ToString();	    
		// The object name matches enemyID. GameManager receives this name on hits and kills, so
		// two spawns that truncate to the same integers share a name.
		this.name = "x" + cx.ToString() + "|y" + cy.ToString() + "|z" + cz.ToString();	    	
		bloodGUI = GameObject.Find("GUIBloodOnCamera");
		playerIOClient = GameManager.instance.gameObject;
		
		// Find out who is a victim
		if(GameObject.FindWithTag("Player") !=null)
		{
			// A Player-tagged object takes priority over TemporaryPlayer. The initial copies let
			// Update restore the victim later. If neither tag is found, Update never acts.
			victimGameObject = GameObject.FindWithTag("Player");
			victimInitialGameObject = victimGameObject;
			victimTransform = victimGameObject.transform;
			victimInitialTranform = victimTransform;
		}						
		else if(GameObject.FindWithTag("TemporaryPlayer") !=null)
		{
			victimGameObject = GameObject.FindWithTag("TemporaryPlayer");
			victimInitialGameObject = victimGameObject;
			victimTransform = victimGameObject.transform;
			victimInitialTranform = victimTransform;
		}		
		// Starts hidden, which matches currentVisibility's false default.
		enemySkinMeshR.enabled = false;
		// Rotation is set by code each frame, so physics must not spin the body.
		GetComponent<Rigidbody>().freezeRotation = true;	
		zombieSeeDistanceAfterShot = visibilityDistance;
	}
	void Update () 
	{		
		// Every frame does nothing until a victim exists.
		if(victimTransform != null)
		{
			
			// Each quality level adds 20 units: with quality 3, the update radius is 150 + 60 =
			// 210.
			currentDistanceToUpdate = distanceToUpdate + 20 * GameManager.cachedGameQuality;
			currentChaseDistance = chaseDistance + 20 * GameManager.cachedGameQuality;
			currentVisibilityDistance = visibilityDistance + 20 * GameManager.cachedGameQuality;
			currentZombieSeeDistanceAfterShot = zombieSeeDistanceAfterShot + 100.0F;			
			
			//SWITCH TO PLAYER
			
			if(VehicleManager.currentFPSPlayer!=null)
			{
				// While VehicleManager reports an FPS player, that player is chased; otherwise the
				// initial victim is restored.
				if(victimGameObject != VehicleManager.currentFPSPlayer)
				{
					victimGameObject = VehicleManager.currentFPSPlayer;
					victimTransform = VehicleManager.currentFPSPlayer.transform;					
				}
			}
			else if(victimGameObject != victimInitialGameObject)
			{
				victimGameObject = victimInitialGameObject;
				victimTransform = victimInitialTranform;
			}
			
			// Measured from the spawn to the enemy, not to the victim, so an enemy lured far from
			// home freezes and hides.
			npcDistance = Vector3.Distance(spawn.position, myTransform.position);	
			if(npcDistance < currentDistanceToUpdate)
			{
				Transform target = null;	
				// Horizontal only, so height differences do not count toward leash or arrival
				// checks.
				float distance = Vector2.Distance(new Vector2(spawn.position.x, spawn.position.z), 
					new Vector2(myTransform.position.x, myTransform.position.z));
				aggroFromPlayer = Vector3.Distance(victimTransform.position, myTransform.position);
				
				seconds = (int)Time.time;			
				if (aggroFromPlayer < currentVisibilityDistance)
				{					
					SetVisibility(true);
					SetPhysicsEnabled(true);	
					
					// With quality 0 the defaults are chase 30, see 20 and attack 2. A victim 10
					// away chases. A victim 25 away with the enemy 5 from spawn returns. If the
					// victim is 25 away and the enemy is within 2 of spawn, no branch matches and
					// status stays as it was.
					if((distance > currentChaseDistance) 
						|| ((aggroFromPlayer > zombieSeeDistanceCurrent) 
							&& (distance > attackDistance))
					  )
					{
						status = returnToSpawn;
					}
					else if((aggroFromPlayer < zombieSeeDistanceCurrent) && (aggroFromPlayer > attackDistance))
					{
						status = chasePlayer;
					}
					else if(aggroFromPlayer < attackDistance)
					{
						status = attackPlayer;
					}
										
					switch(status)
					{
					    case returnToSpawn:
							{
								// Walks home at half speed and resets the widened detection
								// radius.
								target = spawn;													
								anim.GetComponent<Animation>().CrossFade("Take 001");
								myTransform.rotation = Quaternion.Slerp(myTransform.rotation,                                  
								Quaternion.LookRotation(target.position - transform.position), rotationSpeed * Time.deltaTime);								
								myTransform.position += transform.forward * (speed/2) * Time.deltaTime;   
								zombieSeeDistanceCurrent = zombieSeeDistance;
								// Within 3 horizontal units of the spawn it switches to idle.
								if (distance < 3)
									{
										status = idle;
									}
								break; 								
							}														
						case chasePlayer:
							{
								target = victimTransform;
								
								{				
									myTransform.rotation = Quaternion.Slerp(myTransform.rotation,                                  
									Quaternion.LookRotation(target.position - myTransform.position), rotationSpeed * Time.deltaTime);
									// With a chase distance of 30, the enemy moves at 1.4x speed
									// under about 4.29 units, at 1.2x under 10, and at normal
									// speed otherwise.
									if(aggroFromPlayer < (currentChaseDistance / 7))//sprint when close
									{
										myTransform.position += (myTransform.forward * (speed * 1.4f)) * Time.deltaTime;   
									}
									else if(aggroFromPlayer < (currentChaseDistance / 3))//be faster when close
									{
										myTransform.position += (myTransform.forward * (speed * 1.2f)) * Time.deltaTime;   
									}
									else
									{
										myTransform.position += (myTransform.forward * speed) * Time.deltaTime;   
									}
								}
												
								anim.GetComponent<Animation>().CrossFade("Take 001");
		
								break;								
							}
						case attackPlayer:
							{
								target = victimTransform;
								myTransform.rotation = Quaternion.Slerp(myTransform.rotation,                                  
								Quaternion.LookRotation(target.position - transform.position), rotationSpeed * Time.deltaTime);
								
								if(aggroFromPlayer > 1)
								{
									// The distance checks at the top of the next frame overwrite
									// this whenever one of them matches.
									status = chasePlayer;
								}
								// At Time.time 12.3, seconds is 12. Once it matches savedTime, the
								// next attack waits until 13.0.
								if(seconds != savedTime)
								{
									// Random.Range on ints excludes the maximum, so with 3 and 3
									// each factor is 1 or 2 and damage is 1, 2 or 4. The message
									// below sends no argument, so this value stays only in the
									// public field.
									damage = (Random.Range(1,baseDamage)) * (Random.Range(1,dice));
									if(playerIOClient != null)
									{
										playerIOClient.SendMessage("ApplyDamageFromNPC");
									}
									anim.GetComponent<Animation>().CrossFade("Fury");
									savedTime = seconds;
								}
								break; 
							}							
						case idle:
							{
								// Stays in place and turns nothing.
								anim.GetComponent<Animation>().CrossFade("Idle");
								target = spawn;
								break; 
							}							
						default:
							{
								break; 
							}
					}
				} 
				else
				{
					// The victim is out of visibility range, so rendering and simulation stop
					// while the enemy still stays near its spawn.
					SetVisibility(false);
					SetPhysicsEnabled(false);
				}
				//We want the monster to move on the X and Z axis only
				//be mindful that transform.eulerAngles also affects the rigidbody
				myTransform.eulerAngles = new Vector3(0, myTransform.eulerAngles.y, 0);                  
			} 
			else
			{
				// The enemy is farther from its spawn than the update radius.
				SetVisibility(false);
				SetPhysicsEnabled(false);
			}				
		}
	}
	void SetVisibility(bool passedVisibility)
	{
		// Comparing against the cached state avoids touching the renderer every frame.
		if(currentVisibility != passedVisibility)
		{
			currentVisibility = passedVisibility;
			enemySkinMeshR.enabled = passedVisibility;
		}
	}	
	void SetPhysicsEnabled(bool passedPhysics)
	{		
		if(currentPhysics != passedPhysics)
		{
			currentPhysics = passedPhysics;
			// Kinematic mode stops the rigidbody being simulated while disabled.
			GetComponent<Rigidbody>().isKinematic = !passedPhysics;
		}
	}	
	void SetAudioEnabled(bool passedAudio)
	{		
		if(currentAudio != passedAudio)
		{
			Debug.Log("passedAudio = " + passedAudio);
			currentAudio = passedAudio;
			GetComponent<AudioSource>().enabled = !passedAudio;
			if(passedAudio)
			{
				GetComponent<AudioSource>().Play();	
			}
		}
	}
	/// <summary>
	/// Entry point for local hits, which widen detection and report to GameManager.
	/// </summary>
	void ApplyDamage(float damage) 
	{
		ApplyDamageComplete(damage, false);
	}
	// Tracked Monster
	void NetworkApplyDamage(float damage) 
	{
		// Network hits only apply damage, and during the respawn wait they force a respawn.
		ApplyDamageComplete(damage, true);
	}
	/// <summary>
	/// Single-argument overload, so SendMessage callers with one value get the local path.
	/// </summary>
	void ApplyDamageComplete(float damage) 
	{
		ApplyDamageComplete(damage, false);
	}
	void ApplyDamageComplete(float damage, bool isNetworkCommand) 
	{
		// A dead enemy ignores further hits until Respawn restores hitPoints.
		if(hitPoints > 0)
		{
			hitPoints -= damage;
			if(!isNetworkCommand) 
			{
				// After being shot, the enemy notices the victim from the after-shot radius, for
				// example 70 + 100 = 170.
				zombieSeeDistanceCurrent = currentZombieSeeDistanceAfterShot;
				//Update Zoombie Hit Points
				GameManager.ApplyDamageToMob(this.name);
			}
			else if(waitAndRespawn)
			{
				forceRespawn = true;
			}
			
			if(aggroFromPlayer < 15f)
			{		
				// Blood grows as distance shrinks: 30 damage at 6 units sends 30 / (6 / 9) = 45,
				// and at 9 units it sends 30.
				bloodGUI.SendMessage("AddBlood", damage/(aggroFromPlayer/9));
			}
	            
			//Check if Zombie Dead
			//We dont want to run this line of code for all the network connected players!
		    if(hitPoints <= 0)
		    {
		   		// Each lethal hit before detonation schedules a call, but the isAlive checks let
		   		// only the first one detonate.
		   		if(isAlive)
		   			Invoke("DelayedDetonate", detonationDelay);
		    	if(!isNetworkCommand)
				{
					// Only local kills are reported, so networked copies don't report the same
					// death again.
					GameManager.KilledMob(this.name);
				}        
		    }
		}
	}
    void DelayedDetonate () 
    {
	    	// BroadcastMessage also reaches Detonate handlers on child objects.
	    	if(isAlive)
	    		BroadcastMessage("Detonate");
    }
    void Detonate () 
    {
	    if(isAlive)
	    {
			isAlive = false;
		    if (deadReplacement)
		    {
		        deadBody = (GameObject)Instantiate(deadReplacement, transform.position, transform.rotation);
		        // The corpse is pushed along the victim's facing direction at unit speed.
		        deadBody.GetComponent<Rigidbody>().velocity = victimTransform.forward;
		    }
	        // Clearing this stops network hits from before the death from skipping the respawn
	        // wait.
	        forceRespawn = false;
			
			// The enemy is moved home before it is deactivated, so the respawn check measures from
			// the spawn and the enemy reappears there.
			transform.position = spawn.position;
		    transform.gameObject.SetActiveRecursively(false);
		
		    // The corpse goes after 2 seconds, and respawn polling starts after 8.
		    Invoke("RemoveDeadBody", destroyDeadSeconds);
		    Invoke("AllowRespawn", respawnSeconds);
	    }
    }
    
    void RemoveDeadBody()
    {
    	Destroy(deadBody);
    }
	
    void AllowRespawn()
    {
    	if(!waitAndRespawn)
    	{
	    	//allow the respawn to progress 
	    	waitAndRespawn = true;
	    	AllowRespawnLoop();
    	}
    }
    /// <summary>
    /// Polls every 3 seconds while the victim is within the last computed visibility distance, and
    /// respawns once the victim is outside it or a network hit forces it.
    /// </summary>
    void AllowRespawnLoop()
    {
    	//get the victims and check distance
    	if(waitAndRespawn)
    	{
	    	if(forceRespawn)
	    	{
	    		forceRespawn = false;
	    		waitAndRespawn = false;
		    	Respawn();
	    	}
	    	else
	    	{
		    	aggroFromPlayer = Vector3.Distance(victimTransform.position, myTransform.position);
		    	if (aggroFromPlayer < currentVisibilityDistance)
						Invoke("AllowRespawnLoop", 3);
					else
					{
						waitAndRespawn = false;
				    	Respawn();
					}
	    	}
		}
    }
	void Respawn()
	{			
		// Restores full health and the normal detection radius before reactivating.
		hitPoints = maximumHitPoints;
	    zombieSeeDistanceCurrent = zombieSeeDistance;	    		
	    transform.gameObject.SetActiveRecursively(true);	 
	    isAlive = true;  	
	}
	void Main()
	{
	}	
}

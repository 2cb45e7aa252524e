/*
 * Holds the player, voice, death splash and bullet prefab references, which other code reaches
 * through thisInstance once Start has run.
 */
using UnityEngine;

public class GameManagersObjects : MonoBehaviour {

	public GameObject PlayerVoicePrefab;
	public GameObject PlayerPrefab;
	public GameObject DeadSplashPrefab;
	public GameObject allyBulletPrefab;
	public GameObject enemyBulletPrefab;

	public static GameManagersObjects thisInstance;

	void Start () {
	
		thisInstance=this;
	
	}
	
}

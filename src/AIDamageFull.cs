/*
 * Holds hit points, a dead replacement body, a detonation delay and an explosion for the
 * inspector; its empty Awake and Main run nothing.
 */
using UnityEngine;

[System.Serializable]
public class AIDamageFull : MonoBehaviour 
{
	
	public float maximumHitPoints = 100.0f;
	public float hitPoints = 100.0f;
	public Rigidbody deadReplacement = null;			// Will be instanciate on Detonate
	
	private float gotHitTimer = -1.0F;
	public float detonationDelay;
	public Transform explosion;

	void Awake () 
	{

	}
	void Main()
	{
	}	
}

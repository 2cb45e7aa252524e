/*
 * Relays each ApplyDamage it receives to zombieTransform as a fixed 100-point hit.
 */
using UnityEngine;

[System.Serializable]
public class AIdamageHEAD : MonoBehaviour 
{
	public float hitPoints = 10.0F;
	public Transform zombieTransform = null;
	
	void ApplyDamage(float damage)
	{
		zombieTransform.SendMessage("ApplyDamage", 100.0F);
	}
}

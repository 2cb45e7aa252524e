/*
 * Turns this object's renderer on or off, once a second, depending on its distance to the player.
 * The visible range grows with the game quality setting.
 */
using UnityEngine;

public class HideMeshByDistance : MonoBehaviour {

	public int distanceToSee=45;

	private Transform target;
	private float dist;
	private int _distanceToSee=45;
	private int currentDistanceToSee=45;

	float updateFrequency = 1.0f;
	float lastTime = -1;

	/// <summary>
	/// Finds a fallback target by the Player tag, or by TemporaryPlayer if no Player exists. It is
	/// used only when there is no current FPS player.
	/// </summary>
	void Start () {
		_distanceToSee=distanceToSee;

		if(GameObject.FindWithTag("Player")!=null)
		{
			target = GameObject.FindWithTag("Player").transform;
		}
		else if(GameObject.FindWithTag("TemporaryPlayer")!=null)
		{
			target = GameObject.FindWithTag("TemporaryPlayer").transform;
		}

	}
     
	void Update () {

		// Sets a one-second interval, because 1/updateFrequency is 1.
		if(Time.time > lastTime + (1/updateFrequency))
		{

			// Worked out again on every check so that quality changes take effect. For example, 45
			// + 2×60 gives 165 units.
			currentDistanceToSee=distanceToSee + (GameManager.cachedGameQuality*60);

			if(VehicleManager.currentFPSPlayer!=null)
			{
				dist = Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position, this.transform.position);
			}
			else
			{
				dist = Vector3.Distance(target.transform.position, this.transform.position);
			}

			if(dist < currentDistanceToSee)
			{			
				// The renderer is written only when its state actually needs to change.
				if(!GetComponent<Renderer>().enabled)
				{
					GetComponent<Renderer>().enabled=true;
				}
			}
			else
			{
				if(GetComponent<Renderer>().enabled)
				{
					GetComponent<Renderer>().enabled=false;
				}
			
			}

			lastTime = Time.time;
		}
	}	
}

/*
 * Keeps a name tag turned away from the player and shows it only within 10 units. It checks more
 * often at higher game quality.
 */
using UnityEngine;

public class ItemNameTag : MonoBehaviour {

	private Transform target;
	private float dist;
	private int distanceToSee=10;
	private int _distanceToSee=10;

	float updateFrequency = 1.0f;
	float lastTime = -1;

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

		// The check interval is 1/(1 + quality) seconds. Quality 0 gives 1 second and quality 3
		// gives 0.25 seconds.
		if(Time.time > lastTime + (1/(1+(updateFrequency*GameManager.cachedGameQuality))))
		{

			if(VehicleManager.currentFPSPlayer!=null)
			{
				// Looks at the point mirrored through the tag, away from the player, so the tag's
				// forward axis points straight away from the viewer.
				this.transform.LookAt(2*this.transform.position - VehicleManager.currentFPSPlayer.transform.position);
				dist = Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position, this.transform.position);
			}
			else
			{
				// Fallback uses the tagged target found in Start when there is no current FPS
				// player.
				this.transform.LookAt(2*this.transform.position - target.transform.position);
				dist = Vector3.Distance(target.transform.position, this.transform.position);
			}

			// Compares against _distanceToSee, which Start copies from distanceToSee (10).
			if(dist < _distanceToSee)
			{			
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

using UnityEngine;

[System.Serializable]
public class Waypoint : MonoBehaviour 
{
	public Transform target = null;
	public bool firstWaypoint = false;
    public Transform nextWaypoint = null;
	
	private NavMeshAgent agent = null;
	private Transform thisTransform = null;
	
	/// <summary>
	/// Each waypoint steers one agent; the chain is followed by touching waypoints in order.
	/// </summary>
	void Start () 
	{
		// The target must carry a NavMeshAgent, otherwise later destination writes fail.
		agent = target.gameObject.GetComponent("NavMeshAgent") as NavMeshAgent;	
		
		thisTransform = transform;
		thisTransform.LookAt(nextWaypoint);
		
		// Only the waypoint flagged first sends the agent off at start; the rest wait for a
		// trigger.
		if(firstWaypoint)
		{
			agent.destination = thisTransform.position;
		}
		
		// Waypoint markers and their children are hidden in play; every child needs a Renderer.
		GetComponent<Renderer>().enabled = false;
		for(int i = 0; i < thisTransform.childCount; i++)
		{
			thisTransform.GetChild(i).GetComponent<Renderer>().enabled = false;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(
			other.transform == target
			&& nextWaypoint != null
		)
		{
        	// Only the configured target advances the chain; other colliders are ignored, and the
        	// last waypoint, with no next one, leaves the agent where it is.
        	agent.destination = nextWaypoint.position;
		}
	}	
}

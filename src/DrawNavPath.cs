/*
 * Holds only a waypoint object, an edit toggle and a spacing distance.
 */
using UnityEngine;

[System.Serializable]
public class DrawNavPath : MonoBehaviour 
{
	public GameObject waypoint = null;
	public bool editPath = false;
	public float waypointDistance;
}

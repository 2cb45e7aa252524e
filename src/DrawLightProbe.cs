/*
 * Holds only a light-probe edit toggle and a distance; it has no behavior.
 */
using UnityEngine;

[System.Serializable]
public class DrawLightProbe : MonoBehaviour 
{
	public bool editLightProbes = false;
	public float lightProbeDistance;
}

/*
 * Stores prefab placement settings only: the prefab, an edit toggle, spacing, surface alignment
 * axis, random yaw and a random scale range.
 */
using UnityEngine;

[System.Serializable]
public class DrawPrefab : MonoBehaviour 
{
	public GameObject prefab = null;
	public bool edit = false;
	public float prefabDistance;
	public bool alignToSurface = false;
	public Axis2 axisToAlign;
	public bool randomYaw = false;
	public Vector3 randomScaleLess = new Vector3(0,0,0);
	public Vector3 randomScaleMore = new Vector3(0,0,0);
}

/*
 * Plain holder pairing a GameObject with its item type, given both as a number and as a string.
 */
using UnityEngine;

public class ItemProfile {

	public GameObject gameObject;
	public int itemTypeInt;
	public string itemTypeString=string.Empty;

}

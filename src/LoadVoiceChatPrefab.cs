/*
 * Creates the voice chat prefab once, on request, as a child of this object, and keeps a reference
 * to the clone.
 */
using UnityEngine;

public class LoadVoiceChatPrefab : MonoBehaviour {

	public GameObject prefabToLoad;

	public static LoadVoiceChatPrefab thisInstance;

	private bool isLoaded=false;

	[System.NonSerialized]
	public GameObject loadedPrefab;

	void Start () {

		thisInstance=this;

	}

	public void LoadVoicePrefab()
	{
		if(!isLoaded)
		{
			// isLoaded is set even when no prefab is assigned, so later calls do nothing either
			// way.
			if(prefabToLoad!=null)
			{
				loadedPrefab=(GameObject)Instantiate(prefabToLoad);
				// Parenting ties the clone's transform and lifetime to this object.
				loadedPrefab.transform.parent=this.gameObject.transform;
			}


			isLoaded=true;
		}

	}


}

/*
 * Instantiates a Resources prefab through a coroutine that runs on the instance registered in
 * Start.
 */
using UnityEngine;
using System.Collections;

public class LoadResource : MonoBehaviour {

public static LoadResource thisInstance;

void Start () {
	thisInstance=this;
	}

/// <summary>
/// Yields the clone of the object loaded from the given Resources path, instantiated as the routine
/// first advances.
/// </summary>
public static IEnumerator LoadResourceRoutine(string objectToLoad)
{	
	yield return Instantiate(Resources.Load(objectToLoad));
}

/// <summary>
/// Needs Start to have run, because it uses thisInstance. It returns the returnVal of the generic
/// StartCoroutine call.
/// </summary>
public static T Load<T>(string objectToLoad) {
		return thisInstance.StartCoroutine<T>(LoadResourceRoutine(objectToLoad)).returnVal;
	}

}

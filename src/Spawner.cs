using UnityEngine;

/// <summary>
/// Pooled objects are handed back here rather than destroyed; their OnEnable re-arms them when
/// they are used again.
/// </summary>
public static class Spawner {
	public static void Destroy(GameObject passedGameObject) {
		passedGameObject.SetActive(false);
	}
}

/*
 * Writes the given health text onto the assigned label; Awake publishes the instance statically.
 */
using UnityEngine;

public class HUDManager : MonoBehaviour {
	public static HUDManager instance;

	public TextMesh healthLabel;

	void Awake() {
		instance = this;
	}

	public void SetHealth(string passedHealth) {
		healthLabel.text = passedHealth;
	}
}

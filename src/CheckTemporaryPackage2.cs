/*
 * Destroys this object when a game is running outside editor-server mode. Otherwise it shows a
 * temporary camera and, if there is no GameManager, switches on editor-server mode.
 */
using UnityEngine;

public class CheckTemporaryPackage2 : MonoBehaviour {
	public GameObject temporaryCamera;

	void Awake() {
		if(GameManager.instance != null && !GameManager.isEditorServer) {
			Destroy(this.gameObject);
		}
		else if(temporaryCamera != null) {
			temporaryCamera.SetActive(true);

			if(GameManager.instance == null) {
				GameManager.isEditorServer = true;
			}
		}
	}
}

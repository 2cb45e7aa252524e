/*
 * Logs each pop-up text and shows it on the assigned label; Awake stores the instance statically.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
	public static MenuManager instance;

	public TextMesh popUpLabel;

	void Awake() {
		instance = this;
	}

	public void NewPopUp(string passedText) {
		Debug.Log("PopUp: " + passedText);
		popUpLabel.text = passedText;
	}
}

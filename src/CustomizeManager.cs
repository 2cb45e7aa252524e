/*
 * Stores the last-awakened instance statically and thanks a buyer through MenuManager's pop-up.
 */
using UnityEngine;

public class CustomizeManager : MonoBehaviour {
	public static CustomizeManager instance;

	void Awake() {
		instance = this;
	}

	public void ShowThankYouMessage() {
		MenuManager.instance.NewPopUp("Thank you for your purchase!");
	}
}

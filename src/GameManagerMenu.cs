using UnityEngine;

/// <summary>
/// The menu's shared state: the processing message and its progress flag, the screen shown, and
/// when the player's hit points last changed.
/// </summary>
public class GameManagerMenu : MonoBehaviour {
	public static GameManagerMenu thisInstance;

	public static float lastHPTime = 0f;

	[System.NonSerialized]
	public string processingMessage = string.Empty;
	[System.NonSerialized]
	public bool showProcessingMessageProgress = false;
	[System.NonSerialized]
	public DisplayScreenTypes displayScreenType = DisplayScreenTypes.CustomizeCharacter;

	public enum DisplayScreenTypes {
		CustomizeCharacter,
		SocialMenu
	}

	void Awake() {
		thisInstance = this;
	}
}

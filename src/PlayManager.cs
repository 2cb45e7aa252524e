using UnityEngine;

public class PlayManager : MonoBehaviour {
	public static PlayManager instance;

	public TextMesh deployLabel;

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// Shows how long until the player may deploy again, from GameManager.lastSpawnTime.
	/// </summary>
	public void UpdateDeployText() {
		deployLabel.text = "DEPLOY IN " + (GameManager.lastSpawnTime - Time.time).ToString("0.0") + "s";
	}
}

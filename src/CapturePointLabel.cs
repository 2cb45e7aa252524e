/*
 * Keeps a label turned toward the local player. It re-aims more often as the cached game quality
 * rises.
 */
using UnityEngine;

public class CapturePointLabel : MonoBehaviour {
	
	[System.NonSerialized]
	public NameTagTypes nameTagType = NameTagTypes.None;

	[System.NonSerialized]
	public Transform target;

	private float updateFrequency = 1f;
	private float lastTime = -1f;

	public enum NameTagTypes {
		None,
		IsAllyTarget,
		IsGroupTarget,
		IsEnemyTarget
	}

	void Start () {
		if (GameObject.FindWithTag("Player") != null) {
			target = GameObject.FindWithTag("Player").transform;
		}
		else if (GameObject.FindWithTag("TemporaryPlayer") != null) {
			target = GameObject.FindWithTag("TemporaryPlayer").transform;
		}
	}
	
	void Update () {
		// The interval is 1 / (1 + quality). For example, quality 3 re-aims every 0.25 s, and
		// quality 0 once a second.
		if ((target != null) && (Time.time > (lastTime + (1f / (1f + (updateFrequency * GameManager.cachedGameQuality)))))) {
			if (VehicleManager.currentFPSPlayer != null) {
				// Aims at the player's position mirrored through the label, so the label's forward
				// axis points away from the player.
				transform.LookAt((2f * transform.position) - VehicleManager.currentFPSPlayer.transform.position);
			}
			else {
				transform.LookAt((2f * transform.position) - target.transform.position);
			}

			lastTime = Time.time;
		}
	}
}

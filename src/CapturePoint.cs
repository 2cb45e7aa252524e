/*
 * Tracks whether the local player is within 30 units of a capture point, checking once per second,
 * and reports each change of that state to GameManager. Awake derives the point's ID and letter
 * label from its object name, then renames the object to the ID.
 */
using System;
using UnityEngine;

public class CapturePoint : MonoBehaviour {
	private GameManager gameManager;

	public GameObject nameTag;
	public GameObject percentTag;

	[System.NonSerialized]
	public int capturePointID = 99;

	private bool isInRangeOfCapturePoint;

	private float updateFrequency = 1f;
	private float lastTime = -1f;
	
	void Awake() {
		// The names CapturePointID0 to CapturePointID4 map to IDs 0 to 4 and letters A to E. Any
		// other name keeps ID 99.
		if (name == "CapturePointID0") {
			nameTag.GetComponent<TextMesh>().text = "A";
			capturePointID = 0;
		}
		else if (name == "CapturePointID1") {
			nameTag.GetComponent<TextMesh>().text = "B";
			capturePointID = 1;
		}
		else if (name == "CapturePointID2") {
			nameTag.GetComponent<TextMesh>().text = "C";
			capturePointID = 2;
		}
		else if (name == "CapturePointID3") {
			nameTag.GetComponent<TextMesh>().text = "D";
			capturePointID = 3;
		}
		else if (name == "CapturePointID4") {
			nameTag.GetComponent<TextMesh>().text = "E";
			capturePointID = 4;
		}

		// After this the object's name is the ID string, such as "2", so lookups by the old name
		// will not find it.
		name = capturePointID.ToString();
	}

	void Start() {
		if (GameManager.instance != null) {
			gameManager = GameManager.instance;
		}
	}

	private void UpdateCPPercent(int percentageAmount) {
		// The values 0, 100 and 200 clear the label. Any other value is shown as, for example,
		// "45%".
		if (percentageAmount == 0 || percentageAmount == 100 || percentageAmount == 200) {
			percentTag.GetComponent<TextMesh>().text = string.Empty;
		}
		else {
			percentTag.GetComponent<TextMesh>().text = percentageAmount.ToString() + "%";	
		}
	}

	private void UpdateTextColor(Color colorForText) {
		nameTag.GetComponent<Renderer>().material.color = colorForText;
		percentTag.GetComponent<Renderer>().material.color = colorForText;
	}

	void Update () {
		if ((gameManager != null) && (VehicleManager.currentFPSPlayer != null)) {
			// 1 / updateFrequency gives a one-second interval between checks.
			if (Time.time > (lastTime + (1f / updateFrequency))) {
				if (Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position, transform.position) < 30f) {
					// A message is sent only on entering or leaving range, not on every check.
					if (!isInRangeOfCapturePoint) {
						isInRangeOfCapturePoint = true;
						SendCapturePointState();
					}
				}
				else {
					if (isInRangeOfCapturePoint) {
						isInRangeOfCapturePoint = false;
						SendCapturePointState();
					}
				}

				lastTime = Time.time;
			}
		}
	}

	void SendCapturePointState() {
		gameManager.SendCapturePointState(capturePointID, isInRangeOfCapturePoint);
	}
}

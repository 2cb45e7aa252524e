using System;
using UnityEngine;

/// <summary>
/// The blood overlay on the object named GUIBloodOnCamera: each AddBlood makes it more opaque,
/// up to full at maximumBlood.
/// </summary>
public class BloodOnCamera : MonoBehaviour {
	public float maximumBlood = 100f;

	void AddBlood(float passedAmount) {
		GUITexture overlay = GetComponent<GUITexture>();
		Color tempColor = overlay.color;
		tempColor.a = Math.Min(1f, tempColor.a + passedAmount / maximumBlood);
		overlay.color = tempColor;
		overlay.enabled = true;
	}
}

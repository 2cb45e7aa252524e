/*
 * Redirects a camera into a newly created render texture sized as a fraction of the screen.
 */
using System;
using UnityEngine;

public class CameraScaleController : MonoBehaviour {
	public Camera thisCamera;

	[System.NonSerialized]
	public RenderTexture renderTexture;

	public void UpdateCameraResolution(int passedInt) {
		float scalar = 1.0f;

		// Indexes 0 to 3 map to 0.25, 0.5, 0.75 and 1, and any other value keeps 1. For example, a
		// 1920x1080 screen at index 1 gives 960x540.
		if (passedInt == 0) {
			scalar = 0.25f;
		}
		else if (passedInt == 1) {
			scalar = 0.5f;
		}
		else if (passedInt == 2) {
			scalar = 0.75f;
		}
		else if (passedInt == 3) {
			scalar = 1f;
		}
 
		// The previous texture is destroyed before it is replaced, so repeated calls leave only
		// one.
		if (renderTexture != null) {
			Destroy(renderTexture);
		}

		renderTexture = new RenderTexture((int)(Screen.width * scalar), (int)(Screen.height * scalar), 16, RenderTextureFormat.ARGB32);
		renderTexture.useMipMap = false;
		renderTexture.filterMode = FilterMode.Bilinear;
		renderTexture.anisoLevel = 0;

		thisCamera.targetTexture = renderTexture;
	}
}

/*
 * Holds global settings as static properties: a music toggle and several graphics options, each
 * with a label array for menus and often a parallel value array. Most setters wrap an out-of-range
 * index around, so below zero becomes the last entry and past the end becomes the first. They then
 * act only when the index changes, either by writing a Unity setting directly or by raising a
 * static event for listeners. The music, lighting and draw-distance setters store and raise
 * without any range check.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public static AudioManager instance;

	public delegate void EventHandlerBool(bool e);
	public delegate void EventHandlerInt(int e);

	private void Awake() {
		// instance points at whichever object woke last.
		instance = this;
	}

	#region settings
	public static event EventHandlerBool UpdateMusicEnabledEvent; 
	private static bool _musicEnabled = false;
	/// <summary>
	/// Raises the event on every set, even when the value is unchanged.
	/// </summary>
	public static bool musicEnabled {
		get { return _musicEnabled; }
			set {
			_musicEnabled = value;
			
			if (UpdateMusicEnabledEvent != null) { 
				UpdateMusicEnabledEvent(value);
			}
		}
	}

	public void ToggleMusic() {
		// Intended as a UI callback. It reads the toggle that fired it through UIToggle.current.
		musicEnabled = UIToggle.current.value;
	}

	public static event EventHandlerInt UpdateLightQualityEvent; 

	public static string[] lightingQuality = new string[] { "VERY LOW", "LOW", "MEDIUM", "HIGH", "VERY HIGH", "ULTRA" };
	private static int _lightingQualitySelectedID = 0;
	/// <summary>
	/// There is no wrapping here, so listeners receive whatever integer is assigned.
	/// </summary>
	public static int lightingQualitySelectedID {
		get { return _lightingQualitySelectedID; }
		set {
			_lightingQualitySelectedID = value;
			
			if (UpdateLightQualityEvent != null) { 
				UpdateLightQualityEvent(value);
			}
		}
	}



	public static event EventHandlerInt UpdateCameraDrawDistanceEvent; 

	public static string[] cameraDrawDistance = new string[] { "VERY LOW", "LOW", "MEDIUM", "HIGH", "VERY HIGH", "ULTRA" };
	private static int _cameraDrawDistanceSelectedID = 0;
	public static int cameraDrawDistanceSelectedID {
		get { return _cameraDrawDistanceSelectedID; }
		set {
			_cameraDrawDistanceSelectedID = value;

			if (UpdateCameraDrawDistanceEvent != null) { 
				UpdateCameraDrawDistanceEvent(value);
			}
		}
	}



	public static string[] antiAliasQuality = new string[] { "OFF", "2x MSAA", "4x MSAA", "8x MSAA" };
	/// <summary>
	/// Parallel to the labels, so the selected index picks the MSAA sample count. For example,
	/// index 2 sets 4 samples.
	/// </summary>
	public static int[] antiAliasQualityValues = new int[] { 0, 2, 4, 8 };
	private static int _antiAliasQualitySelectedID = 0;
	public static int antiAliasQualitySelectedID {
		get { return _antiAliasQualitySelectedID; }
		set {
			// Wrapping lets menu arrows cycle through the options: -1 becomes 3, and 4 becomes 0.
			if (value < 0) {
				value = antiAliasQuality.Length-1;
			}
			else if (value > (antiAliasQuality.Length-1)) {
				value = 0;
			}

			if (_antiAliasQualitySelectedID != value) {
				_antiAliasQualitySelectedID = value;
				QualitySettings.antiAliasing = antiAliasQualityValues[value];
			}
		}
	}



	public static string[] shaderQuality = new string[] { "VeryLow", "Low", "Medium", "High" };
	/// <summary>
	/// The values are shader LOD limits. For example, index 3 gives 300.
	/// </summary>
	public static int[] shaderQualityValues = new int[] { 150, 200, 250, 300 };
	private static int _shaderQualitySelectedID = 3;
	public static int shaderQualitySelectedID {
		get { return _shaderQualitySelectedID; }
		set {
			if (value < 0) {
				value = shaderQuality.Length - 1;
			}
			else if (value > (shaderQuality.Length - 1)) {
				value = 0;
			}

			if (_shaderQualitySelectedID != value) {
				// The stored index changes only if the global shader LOD also differs. If that LOD
				// already equals the new value, the index stays as it was.
				if (Shader.globalMaximumLOD != shaderQualityValues[value]) {
					_shaderQualitySelectedID = value;
					Shader.globalMaximumLOD = shaderQualityValues[value];
				}
			}
		}
	}



	public static string[] textureQuality = new string[] { "VeryLow", "Low", "Medium", "High" };
	/// <summary>
	/// The values are mip levels dropped, so higher quality means a smaller limit. Index 3 gives 0,
	/// which is full-size textures.
	/// </summary>
	public static int[] textureQualityValues = new int[] { 3, 2, 1, 0 };
	private static int _textureQualitySelectedID = 4;
	public static int textureQualitySelectedID {
		get { return _textureQualitySelectedID; }
		set {
			if (value < 0) {
				value = textureQuality.Length - 1;
			}
			else if (value > (textureQuality.Length - 1)) {
				value = 0;
			}

			if (_textureQualitySelectedID != value) {
				_textureQualitySelectedID = value;

				// For one specific device vendor, the index is stored but the texture limit is
				// left unchanged.
				if (SystemInfo.graphicsDeviceVendor != "Imagination Technologies") {
					if (QualitySettings.masterTextureLimit != textureQualityValues[value]) {
						QualitySettings.masterTextureLimit = textureQualityValues[value];
					}
				}
			}
		}
	}



	public static string[] frameRate = new string[] { "20 FPS", "30 FPS", "60 FPS", "UNLIMITED" };
	/// <summary>
	/// -1 tells Unity to use the platform's default frame rate.
	/// </summary>
	public static int[] frameRateValues = new int[] { 20, 30, 60, -1 };
	/// <summary>
	/// The fixed timestep follows the frame cap: 20 FPS uses 0.05 s, 30 FPS about 0.0333 s, and
	/// both 60 FPS and unlimited use 0.02 s.
	/// </summary>
	public static float[] fixedDeltaTimeValues = new float[] { 0.05f, 0.033333f, 0.02f, 0.02f };
	private static int _frameRateSelectedID = 3;
	public static int frameRateSelectedID {
		get { return _frameRateSelectedID; }
		set {
			if (value < 0) {
				value = frameRate.Length - 1;
			}
			else if (value > (frameRate.Length - 1)) {
				value = 0;
			}

			if (_frameRateSelectedID != value) {
				_frameRateSelectedID = value;
				Application.targetFrameRate = frameRateValues[value];
				Time.fixedDeltaTime = fixedDeltaTimeValues[value];
			}
		}
	}



	public static string[] resolutionLabels = new string[] { "1/4", "1/2", "3/4", "Full" };
	/// <summary>
	/// Every entry is 1280 by 720, so each index applies the same full-screen resolution.
	/// </summary>
	public static int[] resolutionWidthValues = new int[] { 1280, 1280, 1280, 1280 };
	public static int[] resolutionHeightValues = new int[] { 720, 720, 720, 720 };
	private static int _resolutionSelectedID = 3;
	public static int resolutionSelectedID {
		get { return _resolutionSelectedID; }
		set {
			if (value < 0) {
				// Wraps using the width array's length, which matches the four labels.
				value = resolutionWidthValues.Length - 1;
			}
			else if (value > (resolutionWidthValues.Length - 1)) {
				value = 0;
			}

			if (_resolutionSelectedID != value) {
				_resolutionSelectedID = value;
				Screen.SetResolution(resolutionWidthValues[value], resolutionHeightValues[value], true);
			}
		}
	}



	public static event EventHandlerInt UpdateBloomQualityEvent; 

	public static string[] bloomQuality = new string[] { "OFF", "ON" };
	private static int _bloomQualitySelectedID = 0;
	public static int bloomQualitySelectedID {
		get { return _bloomQualitySelectedID; }
		set {
			if (value < 0) {
				value = bloomQuality.Length - 1;
			}
			else if (value > (bloomQuality.Length - 1)) {
				value = 0;
			}

			// Listeners are notified only on a real change, unlike the lighting and draw-distance
			// setters.
			if (_bloomQualitySelectedID != value) {
				_bloomQualitySelectedID = value;

				if (UpdateBloomQualityEvent != null) { 
					UpdateBloomQualityEvent(value);
				}
			}
		}
	}



	public static event EventHandlerInt UpdateGlareQualityEvent; 

	public static string[] glareQuality = new string[] { "OFF", "ON" };
	private static int _glareQualitySelectedID = 0;
	public static int glareQualitySelectedID {
		get { return _glareQualitySelectedID; }
		set {
			if (value < 0) {
				value = glareQuality.Length - 1;
			}
			else if (value > (glareQuality.Length - 1)) {
				value = 0;
			}

			if (_glareQualitySelectedID != value) {
				_glareQualitySelectedID = value;

				if (UpdateGlareQualityEvent != null) { 
					UpdateGlareQualityEvent(value);
				}
			}
		}
	}



	public static event EventHandlerInt UpdateSSAOQualityEvent; 

	public static string[] ssaoQuality = new string[] { "OFF", "ON" };
	private static int _ssaoQualitySelectedID = 0;
	public static int ssaoQualitySelectedID {
		get { return _ssaoQualitySelectedID; }
		set {
			if (value < 0) {
				value = ssaoQuality.Length - 1;
			}
			else if (value > (ssaoQuality.Length - 1)) {
				value = 0;
			}

			if (_ssaoQualitySelectedID != value) {
				_ssaoQualitySelectedID = value;

				if (UpdateSSAOQualityEvent != null) { 
					UpdateSSAOQualityEvent(value);
				}
			}
		}
	}



	public static event EventHandlerInt UpdateSunShaftsQualityEvent; 

	public static string[] sunShaftsQuality = new string[] { "OFF", "ON" };
	private static int _sunShaftsQualitySelectedID = 0;
	public static int sunShaftsQualitySelectedID {
		get { return _sunShaftsQualitySelectedID; }
		set {
			if (value < 0) {
				value = sunShaftsQuality.Length - 1;
			}
			else if (value > (sunShaftsQuality.Length - 1)) {
				value = 0;
			}

			if (_sunShaftsQualitySelectedID != value) {
				_sunShaftsQualitySelectedID = value;

				if (UpdateSunShaftsQualityEvent != null) { 
					UpdateSunShaftsQualityEvent(value);
				}
			}
		}
	}



	public static event EventHandlerInt UpdateFogQualityEvent; 

	/// <summary>
	/// With three levels, wrapping keeps the index between 0 and 2.
	/// </summary>
	public static string[] fogQuality = new string[] { "OFF", "MEDIUM", "ULTRA" };
	private static int _fogQualitySelectedID = 0;
	public static int fogQualitySelectedID {
		get { return _fogQualitySelectedID; }
		set {
			if (value < 0) {
				value = fogQuality.Length - 1;
			}
			else if (value > (fogQuality.Length - 1)) {
				value = 0;
			}

			if (_fogQualitySelectedID != value) {
				_fogQualitySelectedID = value;

				if (UpdateFogQualityEvent != null) { 
					UpdateFogQualityEvent(value);
				}
			}
		}
	}



	public static event EventHandlerInt UpdateShadowQualityEvent; 

	public static string[] shadowQuality = new string[] { "OFF", "LOW", "MEDIUM", "HIGH", "ULTRA" };
	private static int _shadowQualitySelectedID = 0;
	public static int shadowQualitySelectedID {
		get { return _shadowQualitySelectedID; }
		set {
			if (value < 0) {
				value = shadowQuality.Length - 1;
			}
			else if (value > (shadowQuality.Length - 1)) {
				value = 0;
			}

			// On the same vendor excluded from texture limits, shadow changes are ignored
			// completely: they are neither stored nor announced.
			if ((SystemInfo.graphicsDeviceVendor != "Imagination Technologies") && (_shadowQualitySelectedID != value)) {
				_shadowQualitySelectedID = value;

				if (UpdateShadowQualityEvent != null) { 
					UpdateShadowQualityEvent(value);
				}
			}
		}
	}
	#endregion
}

using UnityEngine;

/// <summary>
/// Knows the local player's object and what it is driving; the camera's clear flags go through
/// here so every vehicle's camera shows the same sky.
/// </summary>
public class VehicleManager : MonoBehaviour {
	public static VehicleManager thisInstance;

	public static GameObject currentFPSPlayer;
	public static VehicleTypes currentVehicleType = VehicleTypes.None;

	[System.NonSerialized]
	public int currentWeapon = 0;

	public enum VehicleTypes {
		None,
		Soldier,
		EditorCamera
	}

	private static CameraClearFlags _updateCameraClearFlags = CameraClearFlags.Skybox;
	public static CameraClearFlags updateCameraClearFlags {
		get { return _updateCameraClearFlags; }
		set {
			_updateCameraClearFlags = value;

			if (Camera.main != null) {
				Camera.main.clearFlags = value;
			}
		}
	}

	void Awake() {
		thisInstance = this;
	}

	void Start() {
		currentFPSPlayer = GameObject.FindWithTag("Player");
	}
}

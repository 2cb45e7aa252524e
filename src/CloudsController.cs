/*
 * Switches between a flat-colour sky, a skybox, and a skybox with cloud objects according to the
 * cloud quality level. It listens to QualityManager's event while enabled.
 */
using UnityEngine;

public class CloudsController : MonoBehaviour {
	public GameObject cloudsObject;

	public Material skybox;

	void OnEnable () {
		if(QualityManager.instance != null) {
			QualityManager.UpdateCloudsQualityEvent += UpdateCloudsQuality;
		}
	}

	void OnDisable() {
		if(QualityManager.instance != null) {
			QualityManager.UpdateCloudsQualityEvent -= UpdateCloudsQuality;
		}
	}

	void Start() {
		// The scene's skybox is stored before any update can clear it, so level 1 or higher can
		// restore it later.
		skybox = RenderSettings.skybox;

		UpdateCloudsQuality(QualityManager.cloudsQualitySelectedID);
	}

	public void UpdateCloudsQuality(int passedInt) {
		// Nothing changes unless a VehicleManager instance exists.
		if(VehicleManager.thisInstance != null) {
			// Level 0 clears the skybox and uses trilight ambient, level 1 restores the skybox,
			// and any other value also shows the clouds.
			if (passedInt == 0) {
				cloudsObject.SetActive(false);

				VehicleManager.updateCameraClearFlags = CameraClearFlags.SolidColor;
				RenderSettings.skybox = null;
				RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
			}
			else if (passedInt == 1) {
				cloudsObject.SetActive(false);

				VehicleManager.updateCameraClearFlags = CameraClearFlags.Skybox;
				RenderSettings.skybox = skybox;
				RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Skybox;
			}
			else {
				cloudsObject.SetActive(true);

				VehicleManager.updateCameraClearFlags = CameraClearFlags.Skybox;
				RenderSettings.skybox = skybox;
				RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Skybox;
			}

			// Recomputes environment lighting after the ambient source changes.
			DynamicGI.UpdateEnvironment();
		}
	}
}

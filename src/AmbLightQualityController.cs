/*
 * Sets the scene's ambient light colour from the lighting quality level, once at start and again
 * each time QualityManager raises its lighting-quality event.
 */
using UnityEngine;

public class AmbLightQualityController : MonoBehaviour 
{
	public Color ambColorAdvanced = new Color(0.30f, 0.30f, 0.30f);
	public Color ambColorVertexLit = new Color(0.30f, 0.30f, 0.30f);

	private bool cachedAllowEffectAdvancedTextures;

    void Start () {
		UpdateLightQuality(QualityManager.lightingQualitySelectedID);
		QualityManager.UpdateLightQualityEvent+=UpdateLightQuality;
    }

	void OnDestroy() {
		QualityManager.UpdateLightQualityEvent-=UpdateLightQuality;
	}

	private void UpdateLightQuality(int passedInt) {
		// Any level above zero uses the advanced colour. Zero or a negative value uses the
		// vertex-lit colour.
		if (passedInt > 0) {
			RenderSettings.ambientLight = ambColorAdvanced;
		}
		else {
			RenderSettings.ambientLight = ambColorVertexLit;
		}
	}
}

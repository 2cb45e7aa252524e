/*
 * Applies this object's light-mask choice through QualityManager on Awake, only if
 * QualityManager.instance is already set.
 */
using UnityEngine;

public class SetLightLayerMask : MonoBehaviour {
    
    public bool lightLayerMaskAll = true;
	// Use this for initialization
	void Awake () {
        if (QualityManager.instance != null)
        {
            QualityManager.lightLayerMaskShowAll = lightLayerMaskAll;
        }
	}
}

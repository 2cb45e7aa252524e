/*
 * Applies the shadow quality and light layer settings to one light, at Start and again whenever
 * QualityManager raises its events. Shadow levels 1 to 4 also write project-wide shadow settings,
 * so every instance writes the same values.
 */
using UnityEngine;

public class LightController : MonoBehaviour {

	public Light targetLight;
	public bool setAlreadyLightmapped=false;

	void Awake () {

		// Falls back to a Light on the same object when none is assigned.
		if(targetLight==null)
		{
			targetLight=GetComponent<Light>();
		}

		if(setAlreadyLightmapped)
		{
			targetLight.alreadyLightmapped=true;
		}

		// Subscribes for the object's lifetime, from Awake to OnDestroy, and only if
		// QualityManager.instance exists during Awake.
		if(QualityManager.instance!=null)
		{
			QualityManager.UpdateLightLayerMaskEvent+=UpdateLightLayerMask;
			QualityManager.UpdateShadowQualityEvent+=UpdateShadowQuality;
		}

	}

	void OnDestroy()
	{
		if(QualityManager.instance!=null)
		{
			QualityManager.UpdateLightLayerMaskEvent-=UpdateLightLayerMask;
			QualityManager.UpdateShadowQualityEvent-=UpdateShadowQuality;
		}
	}

	void Start () {

		UpdateShadowQuality(QualityManager.shadowQualitySelectedID);
		UpdateLightLayerMask(QualityManager.lightLayerMaskShowAll);
	}

	/// <summary>
	/// True selects the all-layers mask and false the players-only mask. Both come from the
	/// QualityManager instance, so nothing happens without one.
	/// </summary>
	public void UpdateLightLayerMask(bool passedBool)
	{
		if(QualityManager.instance!=null)
		{
			if(passedBool)
			{
				SetLightLayerMask(QualityManager.instance.lightLayerMaskAll);
			}
			else
			{
				SetLightLayerMask(QualityManager.instance.lightLayerMaskPlayersOnly);
			}
		}
	}

	public void SetLightLayerMask(LayerMask passedLayerMask)
	{
		if(targetLight!=null)
		{
			targetLight.cullingMask=passedLayerMask;
		}
	}

	public void UpdateShadowQuality(int passedInt)
	{
		if(targetLight!=null)
		{
			// The branch follows QualityManager.shadowQualitySelectedID. Values outside 0 to 4
			// leave the light unchanged.
			if(QualityManager.shadowQualitySelectedID==0)
			{
				// Level 0 switches the light off entirely as well as removing its shadows.
				targetLight.enabled=false;
				targetLight.shadows=LightShadows.None;
			}
			else if(QualityManager.shadowQualitySelectedID==1)
			{
				targetLight.enabled=true;
				targetLight.shadows=LightShadows.Hard;
				// Levels 1 to 4 raise cascades (0, 2, 4, 4) and distance (40, 50, 60, 80). Level 4
				// switches the projection to StableFit.
				QualitySettings.shadowCascades=0;
				QualitySettings.shadowProjection=ShadowProjection.CloseFit;
				QualitySettings.shadowDistance=40.0f;
			}
			else if(QualityManager.shadowQualitySelectedID==2)
			{
				targetLight.enabled=true;
				targetLight.shadows=LightShadows.Hard;
				QualitySettings.shadowCascades=2;
				QualitySettings.shadowProjection=ShadowProjection.CloseFit;
				QualitySettings.shadowDistance=50.0f;
			}
			else if(QualityManager.shadowQualitySelectedID==3)
			{
				targetLight.enabled=true;
				targetLight.shadows=LightShadows.Hard;
				QualitySettings.shadowCascades=4;
				QualitySettings.shadowProjection=ShadowProjection.CloseFit;
				QualitySettings.shadowDistance=60.0f;
			}
			else if(QualityManager.shadowQualitySelectedID==4)
			{
				targetLight.enabled=true;
				targetLight.shadows=LightShadows.Hard;
				QualitySettings.shadowCascades=4;
				QualitySettings.shadowProjection=ShadowProjection.StableFit;
				QualitySettings.shadowDistance=80.0f;
			}
		}
	}
}

/*
 * Keeps a lens flare enabled or disabled to match the lens flare quality setting. It applies the
 * setting in Start and again on each QualityManager event while enabled.
 */
using UnityEngine;

public class LensFlareController : MonoBehaviour {

	public LensFlare lensFlare;

	void OnEnable()
	{
		// Subscribes only if QualityManager.instance exists at enable time.
		if(QualityManager.instance!=null)
		{
			QualityManager.UpdateLensFlareQualityEvent+=UpdateLensFlareQuality;
		}
	}

	void OnDisable()
	{
		if(QualityManager.instance!=null)
		{
			QualityManager.UpdateLensFlareQualityEvent-=UpdateLensFlareQuality;
		}
	}

	void Start () {

		UpdateLensFlareQuality(QualityManager.lensFlareQualitySelectedID);

	}
	
	public void UpdateLensFlareQuality(int passedInt)
	{
		// Only 0 disables the flare. Any other value enables it.
		if(passedInt==0)
		{
			lensFlare.enabled=false;
		}
		else
		{
			lensFlare.enabled=true;
		}
	}		
}

/*
 * Enables or disables this object's light to match a global quality flag, checking once a second
 * and reapplying only when the flag has changed.
 */
using UnityEngine;

public class LightQualityController : MonoBehaviour {

	float updateFrequency = 1.0f;
	float lastTime = -1;

	private int cachedGameQuality=0;
	private bool cachedAllowEffectShadows=false;
	private bool cachedAllowEffectRealLights=true;

	void Start () {
	
		// The shadow flag is captured once here and is not read again.
		cachedAllowEffectShadows=GameManager.allowEffectShadows;
		// The real-light flag comes from GameManager.allowEffectAdvancedTextures.
		cachedAllowEffectRealLights=GameManager.allowEffectAdvancedTextures;

		UpdateLight();

	}
	
	void Update () {
		if(Time.time > lastTime + (1/updateFrequency))
		{
		
			// Comparing with the cached value avoids touching the light on every check.
			if(cachedAllowEffectRealLights!=GameManager.allowEffectAdvancedTextures)
			{
				cachedAllowEffectRealLights=GameManager.allowEffectAdvancedTextures;
				UpdateLight();
			}
			
			lastTime = Time.time;
		}
	
	}

	/// <summary>
	/// Sets hard shadows when the flag captured at Start is true, and no shadows otherwise.
	/// </summary>
	void UpdateShadows()
	{
		if(cachedAllowEffectShadows)
		{
			GetComponent<Light>().shadows=LightShadows.Hard;
		}
		else
		{
			GetComponent<Light>().shadows=LightShadows.None;	
		}
	}

	void UpdateLight()
	{
		if(cachedAllowEffectRealLights){
			GetComponent<Light>().enabled=true;
		}
		else{
			GetComponent<Light>().enabled=false;
		}
	}


}

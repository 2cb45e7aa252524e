/*
 * Switches scene fog on or off to match the fog quality setting, once at Start and again whenever
 * QualityManager raises its fog event.
 */
using UnityEngine;

public class FogQualityController : MonoBehaviour {

	/// <summary>
	/// Subscribes only if QualityManager.instance already exists when this component is enabled.
	/// </summary>
	void OnEnable()
	{
		if(QualityManager.instance!=null)
		{
			QualityManager.UpdateFogQualityEvent+=UpdateFogQuality;
		}
	}
	
	void OnDisable()
	{
		if(QualityManager.instance!=null)
		{
			QualityManager.UpdateFogQualityEvent-=UpdateFogQuality;
		}
	}


	void Start () {
	
		UpdateFogQuality(QualityManager.fogQualitySelectedID);
	
	}
	
	/// <summary>
	/// Only 1 turns fog on. Every other value, including values out of range, turns it off.
	/// </summary>
	public void UpdateFogQuality(int passedInt)
	{
		if(passedInt==1)
		{
			RenderSettings.fog=true;
		}
		else
		{
			RenderSettings.fog=false;
		}
	}


}

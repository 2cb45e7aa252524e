/*
 * Runs a shrinking safe zone made of three circles and damages the local player while they stand
 * outside it. UpdateAllCircles stores the next zone target and snaps the inner circle to it.
 * ShrinkSafeAreaCircle later sends the outer circle toward that stored target. A coroutine started
 * in Start checks the player's distance every three seconds and repeats while checkForDistance
 * stays true.
 */
using UnityEngine;
using System.Collections;

public class BattleRoyaleManager : MonoBehaviour
{
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before this component wakes and after
	/// it is destroyed.
	/// </summary>
	public static BattleRoyaleManager instance;
	
	/// <summary>
	/// The moving zone edge. Its x scale is read as a diameter, so the zone radius is half of it.
	/// </summary>
	public CircleController outerCircle;
	/// <summary>
	/// A copy of the outer circle, snapped to the outer circle's state each time a shrink starts.
	/// </summary>
	public CircleController stationaryOuterCircle;
	public CircleController innerCircle;
	
	/// <summary>
	/// Checked only after each wait in CheckDistance. Setting it false stops the loop at the end of
	/// the current wait, not at once.
	/// </summary>
	[System.NonSerialized]
	public bool checkForDistance;

	//cached consts
	public float cachedTargetScale;
	/// <summary>
	/// Stored by UpdateAllCircles and used by the next ShrinkSafeAreaCircle, so an update must come
	/// before the shrink it is meant for.
	/// </summary>
	public Vector3 cachedTargetPosition;
	public float cachedTargetTime;


	void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}

	public void ResetAllCircles()
	{
		Debug.Log("Reset AllCircles");
		outerCircle.ResetTransform();
		stationaryOuterCircle.ResetTransform();
		innerCircle.ResetTransform();
	}
	
	/// <summary>
	/// The stationary circle is snapped to the outer circle's transform as it reads just after the
	/// new target is set.
	/// </summary>
	public void ShrinkSafeAreaCircle()
	{
		outerCircle.SetPositionAndScaleTarget(cachedTargetPosition, cachedTargetScale, cachedTargetTime);
		
		stationaryOuterCircle.SetScaleInstantly(outerCircle.transformCache.localScale.x);
		stationaryOuterCircle.SetPositionInstantly(outerCircle.transformCache.position);
	}
	
	/// <summary>
	/// Only the inner circle moves at once, to show the next zone. The outer circle waits for
	/// ShrinkSafeAreaCircle to use these values.
	/// </summary>
	public void UpdateAllCircles(float targetScale, Vector3 targetPosition, float targetTime)
	{
		cachedTargetScale = targetScale;
		cachedTargetPosition = targetPosition;
		cachedTargetTime = targetTime;
		
		innerCircle.SetScaleInstantly(targetScale);
		innerCircle.SetPositionInstantly(targetPosition);
	}

	
	void Start()
	{
		checkForDistance = true;
		StartCheckDistance();
	}
	
	/// <summary>
	/// Each call starts its own coroutine chain, so two calls run two checks per interval.
	/// </summary>
	public void StartCheckDistance()
	{
		checkForDistance = true;
		StartCoroutine(CheckDistance(3f));
	}
	
	/// <summary>
	/// Applies damage at most once per pass, because the second circle is tested only when the
	/// player is inside the outer one.
	/// </summary>
	public IEnumerator CheckDistance(float repeatSeconds)
	{
		// Skips the check when there is no game or vehicle manager, or when the vehicle type is
		// EditorCamera or None, such as while the player is dead.
		if(GameManager.instance != null && VehicleManager.thisInstance!=null && VehicleManager.currentVehicleType!=VehicleManager.VehicleTypes.EditorCamera && VehicleManager.currentVehicleType!=VehicleManager.VehicleTypes.None)
		{
			// Radius check, for example a scale of 200 gives a radius of 100, so a player 120
			// units from the centre takes damage.
			if(Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position, outerCircle.transformCache.position) > outerCircle.transformCache.localScale.x/2)
			{
				Debug.Log("CheckDistance = "+Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position, outerCircle.transformCache.position));
				Debug.Log("against = "+ outerCircle.transformCache.localScale.x/2);
				GameManager.instance.ApplyDamageFromNPC();
			}
			else if(Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position, stationaryOuterCircle.transformCache.position) > stationaryOuterCircle.transformCache.localScale.x/2)
			{
				Debug.Log("CheckDistance 2b");
				GameManager.instance.ApplyDamageFromNPC();
			}
				
		}
		// After the wait the routine starts a fresh copy of itself instead of looping inside this
		// one.
		yield return new WaitForSeconds(repeatSeconds);
		if(checkForDistance)
		{
			StartCoroutine(CheckDistance(repeatSeconds));
		}
	}

}

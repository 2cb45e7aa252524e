/*
 * Drives a soldier's legacy Animation clips from three movement flags and a shooting flag, and
 * plays footstep sounds while a walk or run clip is current. Callers set movement with the
 * movement-state methods and shooting with SetShootingState, then call AnimationUpdate.
 * AnimationUpdate cross-fades the matching clip on whichever LOD object QuickLODController2
 * currently reports. It also records a clip label in currentAnimationPlaying, which Update polls
 * to time footsteps.
 */
using System;
using UnityEngine;

public class AnimationC : MonoBehaviour {
	[System.NonSerialized]
	public GameManager.PlayerStateTypes currentAnimationState;

	[System.NonSerialized]
	public bool shootingState;
	[System.NonSerialized]
	public bool runningState;
	[System.NonSerialized]
	public bool walkingState;
	[System.NonSerialized]
	public bool idleMovementState;

	[System.NonSerialized]
	public bool animationUpdateNeeded;

	public NetworkPlayerSounds networkPlayerSounds;

	public QuickLODController2 quickLODController2;
	public GameObject lod0;
	public GameObject lod1;

	public string idle;
	public string standingFire;
	public string walk;
	public string walkFire;
	public string run;
	public string runFire;

	private bool updateAnim;

	[System.NonSerialized]
	public string currentAnimationPlaying = "Idle";

	private float soundFrequency = 0.35f;
	private float soundFrequencyRunning = 0.29f;
	/// <summary>
	/// Time after which the next footstep may play. Starting at -1 lets the first step sound at
	/// once.
	/// </summary>
	private float lastSoundTime = -1;

	[System.NonSerialized]
	static public ShootingAnimationTypes currentShootingAnimation = ShootingAnimationTypes.None;

	public enum ShootingAnimationTypes {
		None,
		Shooting
	}

	void Start () {
		// Only lod0's clips get looping wrap modes here. Each clip name set in the inspector must
		// exist in that Animation component, because the indexer yields nothing for an unknown
		// name and the assignment then throws.
		lod0.GetComponent<Animation>()[idle].wrapMode = WrapMode.Loop;
		lod0.GetComponent<Animation>()[standingFire].wrapMode = WrapMode.Loop;
		lod0.GetComponent<Animation>()[walk].wrapMode = WrapMode.Loop;
		lod0.GetComponent<Animation>()[walkFire].wrapMode = WrapMode.Loop;
		lod0.GetComponent<Animation>()[run].wrapMode = WrapMode.Loop;
		lod0.GetComponent<Animation>()[runFire].wrapMode = WrapMode.Loop;
	}

	public void SetShootingState(int passedState) {
		// updateAnim becomes true only when this call flips the shooting flag. Passing 1 turns
		// shooting on, and any other value turns it off.
		updateAnim = false;

		if (passedState == 1) {
			if (!shootingState) {
				updateAnim = true;
			}
			
			shootingState = true;
		}
		else {
			if (shootingState) {
				updateAnim = true;
			}

			shootingState = false;
		}
	}

	public void SetWalkingState() {
		walkingState = true;
		runningState = false;
		idleMovementState = false;
	}

	public void SetRunningState() {
		walkingState = false;
		runningState = true;
		idleMovementState = false;
	}

	public void SetIdleMovementState() {
		walkingState = false;
		runningState = false;
		idleMovementState = true;
	}
	
	/// <summary>
	/// Unlike SetIdleMovementState, this also applies the idle or standing-fire clip immediately.
	/// </summary>
	public void StopMoving() {
		walkingState = false;
		runningState = false;
		idleMovementState = true;

		AnimationUpdate();
	}

	public void EmptySetting() {
	}

	/// <summary>
	/// When shooting, this picks the firing variant of the active movement. If no movement flag is
	/// set, nothing plays and currentAnimationPlaying keeps its old label.
	/// </summary>
	public void AnimationUpdate() {
		if (shootingState) {
			if (walkingState) {
				currentAnimationPlaying = "WalkFire";

				// The label is updated even when there is no current LOD object, so Update's
				// footstep timing still follows the state.
				if (quickLODController2.currentLodGameObject != null) {
					quickLODController2.currentLodGameObject.GetComponent<Animation>().CrossFade(walkFire);
				}
			}
			else if (runningState) {
				currentAnimationPlaying = "RunFire";

				if (quickLODController2.currentLodGameObject != null) {
					quickLODController2.currentLodGameObject.GetComponent<Animation>().CrossFade(runFire);
				}
			}
			else if (idleMovementState) {
				currentAnimationPlaying = "StandingFire";

				if (quickLODController2.currentLodGameObject != null) {
					quickLODController2.currentLodGameObject.GetComponent<Animation>().CrossFade(standingFire);
				}
			}
		}
		else {
			if (walkingState) {
				currentAnimationPlaying = "Walk";

				if (quickLODController2.currentLodGameObject != null) {
					quickLODController2.currentLodGameObject.GetComponent<Animation>().CrossFade(walk);
				}
			}
			else if (runningState) {
				currentAnimationPlaying = "Run";

				if (quickLODController2.currentLodGameObject != null) {
					quickLODController2.currentLodGameObject.GetComponent<Animation>().CrossFade(run);
				}
			}
			else if (idleMovementState) {
				currentAnimationPlaying = "Idle";

				if (quickLODController2.currentLodGameObject != null) {
					quickLODController2.currentLodGameObject.GetComponent<Animation>().CrossFade(idle);
				}
			}
		}
	}

	/// <summary>
	/// Footsteps repeat every 0.35 s while walking and every 0.29 s while running. For example, a
	/// walk step at Time.time 10 schedules the next one after 10.35.
	/// </summary>
	void Update() {
		if (currentAnimationPlaying == "Walk" || currentAnimationPlaying == "WalkFire") {
			if (Time.time > lastSoundTime) {
				networkPlayerSounds.OnFootStrike();

				lastSoundTime = Time.time + soundFrequency;
			}
		}
		else if (currentAnimationPlaying == "Run" || currentAnimationPlaying == "RunFire") {
			if (Time.time > lastSoundTime) {
				networkPlayerSounds.OnFootStrike();

				lastSoundTime = Time.time + soundFrequencyRunning;
			}
		}
	}
}

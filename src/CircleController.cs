/*
 * Moves and scales a circle transform, either at once or over time with DOTween, and remembers its
 * starting pose for resets.
 */
using DG.Tweening;
using UnityEngine;

public class CircleController : MonoBehaviour {

	[System.NonSerialized]
	public Vector3 originPosition;
	[System.NonSerialized]
	public Vector3 originScale;

	public GameObject gameObjectCache;
	public Transform transformCache;

	void Start() {
		originPosition = transformCache.position;
		// These are captured in Start, so calling ResetTransform before Start runs restores zero
		// vectors.
		originScale = transformCache.localScale;
	}

	public void ResetTransform() {
		transformCache.position = originPosition;
		transformCache.localScale = originScale;
	}

	public void SetPositionInstantly(Vector3 targetPosition) {
		// Keeps the current height; only X and Z follow the target.
		transformCache.position = new Vector3(targetPosition.x, transformCache.position.y, targetPosition.z);
	}

	public void SetScaleInstantly(float targetScale) {
		// Only X and Y are scaled, and Z is kept.
		transformCache.localScale = new Vector3(targetScale, targetScale, transformCache.localScale.z);
	}

	public void SetPositionAndScaleTarget(Vector3 targetPosition, float targetScale, float targetTime) {
		// Killing tweens on this transform first stops an earlier move or scale from conflicting
		// with the new ones.
		DOTween.Kill(transformCache);
		transformCache.DOScale(new Vector3(targetScale, targetScale, transformCache.localScale.z), targetTime).SetEase(Ease.Unset);
		transformCache.DOMove(targetPosition, targetTime, false).SetEase(Ease.Unset);
	}
}

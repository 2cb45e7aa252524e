/*
 * Enables one of two boundary object groups according to a static boundary type shared by every
 * instance, and disables the other group.
 */
using UnityEngine;

public class BoundaryManager : MonoBehaviour {
	public GameObject soldierBoundaries;
	public GameObject helicopterBoundaries;

	public static BoundaryTypes currentBoundaryType = BoundaryTypes.Soldier;

	public enum BoundaryTypes {
		None,
		Soldier,
		Helicopter
	}

	void Start () {
		SetBoundaryType(currentBoundaryType);
	}

	public void SetBoundaryType(BoundaryTypes passedBoundaryType) {
		// Assigning the type that is already current does nothing, so the objects keep whatever
		// active state they have.
		if (passedBoundaryType != currentBoundaryType) {
			currentBoundaryType = passedBoundaryType;

			DisabledAllBoundaries();

			switch (passedBoundaryType) { 
				case BoundaryTypes.None:
					break;
				case BoundaryTypes.Soldier:
					soldierBoundaries.SetActiveRecursively(true);
					break;
				case BoundaryTypes.Helicopter:
					helicopterBoundaries.SetActiveRecursively(true);
					break;
			}
		}
	}

	private void DisabledAllBoundaries() {
		soldierBoundaries.SetActiveRecursively(false);
		helicopterBoundaries.SetActiveRecursively(false);
	}
}

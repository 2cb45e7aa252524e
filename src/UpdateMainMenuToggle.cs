/*
 * Switches on the main menu toggle for the current screen, handling only the character-customize
 * and social screens.
 */
using UnityEngine;

public class UpdateMainMenuToggle : MonoBehaviour
{
	public UIToggle serversUIToggle;
	public UIToggle buildMapUIToggle;
	public UIToggle exitUIToggle;
	public UIToggle socialUIToggle;
	public UIToggle customizeUIToggle;
	public UIToggle deployUIToggle;
	private bool firstRun = true;

	public void OnEnable11111()
	{
		// The first call only clears firstRun; updates happen from the second call on.
		if (firstRun)
		{
			firstRun = false;
			return;
		}
		UpdateToggle();
	}

	public void UpdateToggle()
	{
		switch (GameManagerMenu.thisInstance.displayScreenType)
		{
		case GameManagerMenu.DisplayScreenTypes.CustomizeCharacter:
			customizeUIToggle.value = true;
			break;
		case GameManagerMenu.DisplayScreenTypes.SocialMenu:
			socialUIToggle.value = true;
			break;
		}
	}
}

/*
 * Holds Inspector-set UI colors and resolves three named UI colors, either through a static method
 * that works without an instance or through an instance method. Awake publishes the object as the
 * static instance, replacing any earlier one, and OnDestroy clears it.
 */
using UnityEngine;

public class UIColorManager : MonoBehaviour
{
	public static UIColorManager instance;
	public Color lightRed;
	public Color lightGreen;
	public Color lightBlue;
	public Color highlightButtonColor;
	public Color normalButtonColor;

	private void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		instance = null;
	}

	public static Color GetUIColor(UIColors passedUIColorType)
	{
		// Falls back to white both when no manager is alive and when the color name is unmatched.
		if (instance != null)
		{
			if (passedUIColorType == UIColors.LightRed)
			{
				return instance.lightRed;
			}
			if (passedUIColorType == UIColors.LightGreen)
			{
				return instance.lightGreen;
			}
			if (passedUIColorType == UIColors.LightBlue)
			{
				return instance.lightBlue;
			}
			return Color.white;
		}
		return Color.white;
	}

	public Color GetColorByGenerics(UIColors passedUIColorType)
	{
		if (passedUIColorType == UIColors.LightRed)
		{
			return lightRed;
		}
		if (passedUIColorType == UIColors.LightGreen)
		{
			return lightGreen;
		}
		if (passedUIColorType == UIColors.LightBlue)
		{
			return lightBlue;
		}
		return Color.white;
	}
}

/*
 * Maps enum values from several color families to colors set in the Inspector, and picks random
 * house wall, roof and carpet colors. Callers reach it through the static instance property. The
 * first Awake claims that property, or the first read fills it by searching the scene for a
 * manager. Each lookup method walks a chain of equality tests and returns white for any value it
 * does not match. The random pickers draw an int below a stored count, cast it to that family's
 * enum and pass it to the matching lookup, while roof and carpet lookups share the same nine gray
 * fields.
 */
using System;
using UnityEngine;

public class ThemeColorManager : MonoBehaviour
{
	/// <summary>
	/// Backing field for instance; stays null until Awake or the first read of instance fills it.
	/// </summary>
	private static ThemeColorManager _instance;
	/// <summary>
	/// Inspector-set colors: sidewalk through windows serve GetColorByType, the light, semi, brick,
	/// shiny and medium colors serve the generic and wall lookups, and the gray colors serve both
	/// roof and carpet.
	/// </summary>
	public Color sidewalk;
	public Color concrete;
	public Color stairs;
	public Color windows;
	public Color lightRed;
	public Color lightGreen;
	public Color lightBlue;
	public Color lightTan;
	public Color lightBrown;
	public Color lightGray;
	public Color semiYellow;
	public Color brickRed;
	public Color brickGreen;
	public Color shinyWhite;
	public Color mediumBlue;
	public Color grayAqua;
	public Color grayPink;
	public Color grayGreen;
	public Color grayBlue;
	public Color grayTan;
	public Color grayBrown;
	public Color grayYellow;
	public Color grayRed;
	public Color grayDarkBlue;
	/// <summary>
	/// NonSerialized keeps Unity from saving these counts with the scene, so their values come from
	/// these initializers; each must match how many enum values the matching random picker should
	/// draw from.
	/// </summary>
	[NonSerialized]
	public int houseWallColorTypesCount = 8;
	[NonSerialized]
	public int houseRoofColorTypesCount = 9;
	[NonSerialized]
	public int houseCarpetColorTypesCount = 9;
	public static ThemeColorManager instance
	{
		get
		{
			// On a read with nothing stored, it searches the loaded scene with FindObjectOfType
			// and caches the result, which is still null if no manager exists.
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType<ThemeColorManager>();
				return _instance;
			}
			return _instance;
		}
		set
		{
			// The setter only assigns while nothing is stored, so a second manager's Awake does
			// not replace the first one.
			if (_instance == null)
			{
				_instance = value;
			}
		}
	}

	private void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		instance = null;
	}

	/// <summary>
	/// Returns the color for the four scene element types; any other value gives white.
	/// </summary>
	public Color GetColorByType(ThemeColorTypes passedThemeColorType)
	{
		if (passedThemeColorType == ThemeColorTypes.Sidewalk)
		{
			return sidewalk;
		}
		if (passedThemeColorType == ThemeColorTypes.Concrete)
		{
			return concrete;
		}
		if (passedThemeColorType == ThemeColorTypes.Stairs)
		{
			return stairs;
		}
		if (passedThemeColorType == ThemeColorTypes.Windows)
		{
			return windows;
		}
		return Color.white;
	}

	/// <summary>
	/// Among the lookups here, brickRed, brickGreen and shinyWhite are returned only by this one;
	/// unmatched values give white.
	/// </summary>
	public Color GetColorByGenerics(ThemeColorGenerics passedThemeColorType)
	{
		if (passedThemeColorType == ThemeColorGenerics.LightRed)
		{
			return lightRed;
		}
		if (passedThemeColorType == ThemeColorGenerics.LightGreen)
		{
			return lightGreen;
		}
		if (passedThemeColorType == ThemeColorGenerics.LightBlue)
		{
			return lightBlue;
		}
		if (passedThemeColorType == ThemeColorGenerics.LightTan)
		{
			return lightTan;
		}
		if (passedThemeColorType == ThemeColorGenerics.LightBrown)
		{
			return lightBrown;
		}
		if (passedThemeColorType == ThemeColorGenerics.LightGray)
		{
			return lightGray;
		}
		if (passedThemeColorType == ThemeColorGenerics.SemiYellow)
		{
			return semiYellow;
		}
		if (passedThemeColorType == ThemeColorGenerics.BrickRed)
		{
			return brickRed;
		}
		if (passedThemeColorType == ThemeColorGenerics.BrickGreen)
		{
			return brickGreen;
		}
		if (passedThemeColorType == ThemeColorGenerics.ShinyWhite)
		{
			return shinyWhite;
		}
		if (passedThemeColorType == ThemeColorGenerics.MediumBlue)
		{
			return mediumBlue;
		}
		return Color.white;
	}

	/// <summary>
	/// SchoolThemeColorTypes and ThemeColorGenerics have no random picker and return white, as does
	/// any unlisted theme type; the three house types delegate to their random pickers.
	/// </summary>
	public Color GetRandomColorByThemeType(ThemeTypes themeType)
	{
		if (themeType == ThemeTypes.SchoolThemeColorTypes)
		{
			return Color.white;
		}
		if (themeType == ThemeTypes.ThemeColorGenerics)
		{
			return Color.white;
		}
		if (themeType == ThemeTypes.HouseWallColorTypes)
		{
			return GetRandomHouseWallColorByType();
		}
		if (themeType == ThemeTypes.HouseRoofColorTypes)
		{
			return GetRandomHouseRoofColorByType();
		}
		if (themeType == ThemeTypes.HouseCarpetColorTypes)
		{
			return GetRandomHouseCarpetColorByType();
		}
		return Color.white;
	}

	public Color GetRandomHouseWallColorByType()
	{
		// The int overload of Random.Range excludes its upper bound, so with the count of 8 it
		// draws 0 to 7 before the cast; a drawn value matching none of the eight members below
		// yields white.
		return GetHouseWallColorByType((HouseWallColorTypes)UnityEngine.Random.Range(0, houseWallColorTypesCount));
	}

	/// <summary>
	/// Shares the light colors with GetColorByGenerics but leaves out the brick colors and
	/// shinyWhite.
	/// </summary>
	public Color GetHouseWallColorByType(HouseWallColorTypes passedThemeColorType)
	{
		if (passedThemeColorType == HouseWallColorTypes.LightRed)
		{
			return lightRed;
		}
		if (passedThemeColorType == HouseWallColorTypes.LightGreen)
		{
			return lightGreen;
		}
		if (passedThemeColorType == HouseWallColorTypes.LightBlue)
		{
			return lightBlue;
		}
		if (passedThemeColorType == HouseWallColorTypes.LightTan)
		{
			return lightTan;
		}
		if (passedThemeColorType == HouseWallColorTypes.LightBrown)
		{
			return lightBrown;
		}
		if (passedThemeColorType == HouseWallColorTypes.LightGray)
		{
			return lightGray;
		}
		if (passedThemeColorType == HouseWallColorTypes.SemiYellow)
		{
			return semiYellow;
		}
		if (passedThemeColorType == HouseWallColorTypes.MediumBlue)
		{
			return mediumBlue;
		}
		return Color.white;
	}

	public Color GetRandomHouseRoofColorByType()
	{
		// With the count of 9 the draw is 0 to 8, one value per roof member if the enum values
		// fill that range.
		return GetHouseRoofColorByType((HouseRoofColorTypes)UnityEngine.Random.Range(0, houseRoofColorTypesCount));
	}

	public Color GetHouseRoofColorByType(HouseRoofColorTypes passedThemeColorType)
	{
		if (passedThemeColorType == HouseRoofColorTypes.GrayAqua)
		{
			return grayAqua;
		}
		if (passedThemeColorType == HouseRoofColorTypes.GrayPink)
		{
			return grayPink;
		}
		if (passedThemeColorType == HouseRoofColorTypes.GrayGreen)
		{
			return grayGreen;
		}
		if (passedThemeColorType == HouseRoofColorTypes.GrayBlue)
		{
			return grayBlue;
		}
		if (passedThemeColorType == HouseRoofColorTypes.GrayTan)
		{
			return grayTan;
		}
		if (passedThemeColorType == HouseRoofColorTypes.GrayBrown)
		{
			return grayBrown;
		}
		if (passedThemeColorType == HouseRoofColorTypes.GrayYellow)
		{
			return grayYellow;
		}
		if (passedThemeColorType == HouseRoofColorTypes.GrayRed)
		{
			return grayRed;
		}
		if (passedThemeColorType == HouseRoofColorTypes.GrayDarkBlue)
		{
			return grayDarkBlue;
		}
		return Color.white;
	}

	public Color GetRandomHouseCarpetColorByType()
	{
		return GetHouseCarpetColorByType((HouseCarpetColorTypes)UnityEngine.Random.Range(0, houseCarpetColorTypesCount));
	}

	/// <summary>
	/// Same mapping as the roof lookup, so a roof and a carpet with the same enum name share one
	/// color field, and editing a gray field changes both.
	/// </summary>
	public Color GetHouseCarpetColorByType(HouseCarpetColorTypes passedThemeColorType)
	{
		if (passedThemeColorType == HouseCarpetColorTypes.GrayAqua)
		{
			return grayAqua;
		}
		if (passedThemeColorType == HouseCarpetColorTypes.GrayPink)
		{
			return grayPink;
		}
		if (passedThemeColorType == HouseCarpetColorTypes.GrayGreen)
		{
			return grayGreen;
		}
		if (passedThemeColorType == HouseCarpetColorTypes.GrayBlue)
		{
			return grayBlue;
		}
		if (passedThemeColorType == HouseCarpetColorTypes.GrayTan)
		{
			return grayTan;
		}
		if (passedThemeColorType == HouseCarpetColorTypes.GrayBrown)
		{
			return grayBrown;
		}
		if (passedThemeColorType == HouseCarpetColorTypes.GrayYellow)
		{
			return grayYellow;
		}
		if (passedThemeColorType == HouseCarpetColorTypes.GrayRed)
		{
			return grayRed;
		}
		if (passedThemeColorType == HouseCarpetColorTypes.GrayDarkBlue)
		{
			return grayDarkBlue;
		}
		return Color.white;
	}
}

public enum IAPTargetTypes {
	FooAmazonPremium,
	FooGoogleFree,
	FooGooglePremium,
	SooAmazonPremium,
	SooGoogleFree,
	SooGooglePremium,
	ZooAmazonPremium,
	ZooGoogleFree,
	ZooGooglePremium,
	ZooGooglePro
}

public enum ThemeTypes {
	SchoolThemeColorTypes,
	ThemeColorGenerics,
	HouseWallColorTypes,
	HouseRoofColorTypes,
	HouseCarpetColorTypes
}

public enum ThemeColorTypes {
	Sidewalk,
	Concrete,
	Stairs,
	Windows
}

public enum ThemeColorGenerics {
	LightRed,
	LightGreen,
	LightBlue,
	LightTan,
	LightBrown,
	LightGray,
	SemiYellow,
	BrickRed,
	BrickGreen,
	ShinyWhite,
	MediumBlue
}

/// <summary>
/// ThemeColorManager.houseWallColorTypesCount must equal the number of entries (8).
/// </summary>
public enum HouseWallColorTypes {
	LightRed,
	LightGreen,
	LightBlue,
	LightTan,
	LightBrown,
	LightGray,
	SemiYellow,
	MediumBlue
}

/// <summary>
/// ThemeColorManager.houseRoofColorTypesCount must equal the number of entries (9).
/// </summary>
public enum HouseRoofColorTypes {
	GrayAqua,
	GrayPink,
	GrayGreen,
	GrayBlue,
	GrayTan,
	GrayBrown,
	GrayYellow,
	GrayRed,
	GrayDarkBlue
}

/// <summary>
/// ThemeColorManager.houseCarpetColorTypesCount must equal the number of entries (9).
/// </summary>
public enum HouseCarpetColorTypes {
	GrayAqua,
	GrayPink,
	GrayGreen,
	GrayBlue,
	GrayTan,
	GrayBrown,
	GrayYellow,
	GrayRed,
	GrayDarkBlue
}

public enum UIColors {
	LightRed,
	LightGreen,
	LightBlue
}

public enum Axis2 {
	X,
	Y,
	Z
}

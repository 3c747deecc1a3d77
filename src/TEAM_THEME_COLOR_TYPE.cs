// Palette slots read through GameDataController.GetCurrThemeColor.
public enum TEAM_THEME_COLOR_TYPE
{
	BACKGROUND = 0
};

// Values of GameManager.THEME_TYPE: 0 is the dark theme.
public enum TEAM_THEME_TYPE
{
	THEME0 = 0
};

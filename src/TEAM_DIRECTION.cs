// Directions for LevelPanelController.MoveToNextPage.
public enum TEAM_DIRECTION
{
	LEFT = 0,
	RIGHT = 1
};

// Values of GameManager.i_GetDailyReward.
public enum TEAM_DAILYREWARD_TYPE
{
	TYPE0 = 0,
	TYPE1 = 1,
	TYPE2 = 2
};

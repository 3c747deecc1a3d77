// Local notification ids, as in TSNotification.
public enum TEAM_NOTIFICATION
{
	DAILY_REWARD = 5
};

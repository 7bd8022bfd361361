/// <summary>
/// Back button ids of the reward list windows.
/// </summary>
public enum ReserveListWindowType
{
	eLeagueReward = 13,
}

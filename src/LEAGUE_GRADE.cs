/// <summary>
/// League grades as the servers send them (regularleague_grade): 0 Rookie to 4 Ace, the top
/// grade.
/// </summary>
public enum LEAGUE_GRADE
{
	DIAMOND = 4,
}

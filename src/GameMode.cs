/// <summary>
/// Game modes with explicit values 1 to 5, None at 0 and Count at 6.
/// </summary>
public enum GameMode
{
	GameMode_None = 0,
	GameMode_ConsecutiveVictoriesBattle = 1,
	GameMode_RegularLeagueBattle = 2,
	GameMode_TopgunLeagueBattle = 3,
	GameMode_MissionStage = 4,
	GameMode_BossStage = 5,
	GameMode_Count = 6,
}

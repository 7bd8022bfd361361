/// <summary>
/// Kinds of play ServerManager.IsPlayable checks (its isStage argument).
/// </summary>
public class FighterEquipment
{
	public enum PLAYTYPE
	{
		MISSIONSTAGE = 1,
	}
}

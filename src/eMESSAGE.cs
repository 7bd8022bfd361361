/// <summary>
/// Buckets of DataTable.m_GlobalMessageData by item kind; the same numbers as EGlobalMessageType.
/// </summary>
public enum eMESSAGE
{
	AIRCRAFT = (int)EGlobalMessageType.AIRCRAFTE,
	TURRET = (int)EGlobalMessageType.TURRET,
	SKIN = (int)EGlobalMessageType.SKIN,
	PILOTCARD = (int)EGlobalMessageType.PILOTCARD,
}

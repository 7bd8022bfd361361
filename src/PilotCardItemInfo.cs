/// <summary>
/// What a pilot card shows: made by PilotCard.ConvertForPilotCard from the item table and the
/// inventory.
/// </summary>
public class PilotCardItemInfo
{
	public int Index;
	public string strName = string.Empty;
	public int PcardRank;
	public string strFaceResourceName = string.Empty;
	public string strCardResourceName = string.Empty;
	public int nLevel;
	public int nMaxLevel;
	public int nRemainExp;
	public int nLevelExpMax;
	public int nUpgrade;
	public bool bReversal;
}

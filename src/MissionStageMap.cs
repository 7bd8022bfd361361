/*
 * Shows one map-area card with its title and texture, either activated with its button or locked
 * with a tip that says why, and records the map group so SelectMap can open that group's stages
 * through the main UI.
 */
using UnityEngine;

public class MissionStageMap : MonoBehaviour
{
	public	UITexture		Map;
	public	UITexture		MapBG;
	public	UIButton		Button;
	public	UILabel			MapTitle;
	public	GameObject		Lock;
	public	UILabel			LockTip;
	int						m_iMapGroup;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public	void		SetMap(MissionStageMapData kData, int iActivated = 0)
	{
		MapTitle.text = StringDictionary.GetString(kData.strAreaNameID);
		Map.mainTexture = (Texture)Resources.Load(kData.strAreaResource);
		// Only 1 counts as activated; any other value shows the locked state.
		if(iActivated == 1)
		{
			MapBG.mainTexture = (Texture)Resources.Load("lightinglayer_activated");
			Button.gameObject.SetActive(true);
			Lock.gameObject.SetActive(false);
		}
		else
		{
			string temp = StringDictionary.GetString(kData.strAreaNameID);
			var svalue = DataTable.Instance.m_dicMissionStageMapData;

			// The tip names the prerequisite map group iBMapGroup by its raw strAreaName, and
			// falls back to this map's own localized name when that group is not in the table.
			if(DataTable.Instance.m_dicMissionStageMapData.ContainsKey(kData.iBMapGroup) == true)
				temp = DataTable.Instance.m_dicMissionStageMapData[kData.iBMapGroup].strAreaName;
			

		
			// deactivated
			MapBG.mainTexture = (Texture)Resources.Load("lightinglayer_deactivated");
			// iMapDisplay 0 shows the fixed not-yet-open message instead of naming a prerequisite.
			if(kData.iMapDisplay == 0)
			{
				LockTip.text = StringDictionary.GetString("오픈준비중입니다");
			}
			else
			{
				LockTip.text = "[" + temp + "] " + StringDictionary.GetString("을클리어하셔야합니다");
			}

			Lock.gameObject.SetActive(true);
		}

		
		Map.gameObject.SetActive(true);
		m_iMapGroup = kData.iMapGroup;
	}
	void	SelectMap()
	{
		GameManager.Instance.MainUI.OnSetMissionStageUI(m_iMapGroup);
	}
}

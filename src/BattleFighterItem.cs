/*
 * Fills a battle list entry: it shows an NPC fighter's sprite, and it switches the entry and its
 * outline line on or off.
 */
using UnityEngine;

public class BattleFighterItem : MonoBehaviour
{
	public UISprite PlayerImage;
	public UISprite PlayerImageLine;

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	public void SetSprite(int iIndex)
	{
		// The NPC's skin index is tried first as a fighter ID and then as a skin ID; if neither
		// matches, the sprite stays unchanged.
		int iFighterSkinIndex = DataTable.Instance.m_mapNpcData[iIndex].FighterSkinIndex;
		if(DataTable.Instance.m_mapItemFighter.ContainsKey(iFighterSkinIndex))
		{
			PlayerImage.spriteName = DataTable.Instance.m_mapItemFighter[iFighterSkinIndex].Sresource;
		}
		else if(DataTable.Instance.m_AllSkinData.ContainsKey(iFighterSkinIndex))
		{
			PlayerImage.spriteName = DataTable.Instance.m_AllSkinData[iFighterSkinIndex].Sresource;
		}
		
	}
	
	public void SetGameObjectActivity(bool bGameObjectActivity)
	{
		gameObject.SetActive(bGameObjectActivity);
	}
	
	public void EnableLine(bool bEnable)
	{
		PlayerImageLine.gameObject.SetActive(bEnable);
	}
}

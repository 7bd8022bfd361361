/*
 * Shows a boss info popup. ShowBossPopUp looks up the boss entry keyed by the player's PVP
 * consecutive-victory count, follows it to an NPC and then to that NPC's fighter skin item, and
 * fills two textures and two labels from that item, skipping any unassigned reference. Showing
 * registers with BackButtonManager; HideBossPopUp also notifies it, while Close only deactivates.
 */
using UnityEngine;

public class BossPopupUI : MonoBehaviour 
{
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}

	public GameObject BossPopUpUI;
	public UITexture BossTextureImage;
	public UITexture BossChracterImageTexture;
	public UILabel BossNameLabel;
	public UILabel BossDecriptionLabel;

	public void ShowBossPopUp()
	{
		gameObject.SetActive (true);

		LogManager.ShowLogWarning("GameManager.Instance.mBossState.BossIndex : "+GameManager.Instance.mBossState.BossFighterIndex.ToString());

		// With no boss entry for the current victory count, the popup still opens and registers
		// but keeps whatever it showed last.
		if (DataTable.Instance.BossFighter.ContainsKey (PlayerInfomation.Instance.PVP_ConsecutiveVictory)) 
		{
			NPCData _npc =new NPCData();
			int _NpcIndex = DataTable.Instance.BossFighter[PlayerInfomation.Instance.PVP_ConsecutiveVictory].NpcIndex;
			_npc = DataTable.Instance.m_mapNpcData [_NpcIndex];
			
			CItemFighter _itemFighter = new CItemFighter ();
			
			_itemFighter = DataTable.Instance.m_mapItemFighter [_npc.FighterSkinIndex];
			
			if(BossTextureImage)
			{
				
				string _resources =_itemFighter.Tresource;
				
				LogManager.ShowLog ("(BossTextureImage :" + _resources);
				
				// Resources.Load returns null for a missing path, so the texture is then cleared.
				Object _obBos = Resources.Load(  _resources);
				
				BossTextureImage.mainTexture = _obBos as Texture;
				
			}
			
			if(BossChracterImageTexture)
			{
				string _resources1 =_itemFighter.Cresource;
				
				GameManager.Instance.DisplayLog("(BossChracterImage :" + _resources1);
				
				
				Object _obcharater = Resources.Load(  _resources1);
				if(BossChracterImageTexture)
				{
					
					BossChracterImageTexture.mainTexture = _obcharater as Texture;
				}
				
			}
			
			if(BossNameLabel)
			{
				string _Name = StringDictionary.GetString (_itemFighter.NameID);
				BossNameLabel.text = _Name;
				
			}
			
			if(BossDecriptionLabel)
			{
				
				
				StringDictionary.SetLabel (BossDecriptionLabel, _itemFighter.Description, false);
				
				
			}
		}

		BackButtonManager.Register (BackButtonManager.Match.Boss, this);
	}

	public void Close ()
	{
		gameObject.SetActive (false);
	}

	public void HideBossPopUp()
	{
		BackButtonManager.OnHide ();
		gameObject.SetActive (false);
	}

	public void PushBossBattle()
	{
		GameManager.Instance.StartRandomBattle ();
		HideBossPopUp ();
	}
}

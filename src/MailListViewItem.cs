/*
 * Fills one inbox row from a message record and handles claiming that message's gift.
 * SetMailListItem builds the row. If the custom text is anything other than the literal "none",
 * that text is shown. Otherwise the row text is built from the sender and the item name. In both
 * cases the type string is parsed as an item index to choose the icon, with fixed Life/Gold/Medal
 * icons as the fallback. ReceiveIndividualGift starts a coroutine that may show a conversion popup
 * and send a global-message request for owned or tabled items. It then passes the parsed index and
 * the message to MailUI.ReceiveMail, which sends the claim.
 */
using UnityEngine;
using System.Collections;
using System;

public class MailListViewItem : ListViewItem {
	public UILabel MainTextLabel;
	public UILabel ItemAmount;
	public UISprite ItemImageSprite;
	public UISprite PilotCardBgSprite;
	public GameObject IndividualReceiveButtonUI;
	/// <summary>
	/// MailUI assigns this before calling SetMailListItem. The receive coroutine reads its type and
	/// forwards the whole record to MailUI.ReceiveMail.
	/// </summary>
	public Msgdata m_msgdata = new Msgdata();
	/// <summary>
	/// Read only by FindPlayerForAppointBattle; nothing in this class fills it.
	/// </summary>
	public HISTORYDATA m_Historydata = new HISTORYDATA();

	/// <summary>
	/// Icon used before a lookup replaces it, and whenever the item table gives no usable resource.
	/// </summary>
	private string	       strDefaultItemImage    = "common_faceslot_big";

	// Use this for initialization
	void Start() {
	}

	/// <summary>
	/// Must run after m_msgdata is set. The receive button is re-enabled on every call, and the
	/// pilot-card background is re-decided each time.
	/// </summary>
	public void SetMailListItem() {
		if (IndividualReceiveButtonUI) {
			IndividualReceiveButtonUI.SetActive (true);
		}

		// Custom messages set this outright, while other messages append a sender phrase and then
		// an item phrase to it.
		string strTemp = string.Empty;
		// Stays false unless the item resolves to a pilot card, which keeps the rank-coloured
		// background hidden for every other item.
		bool isPCardBackgroundShow = false;
		int pcardRank = 0;

		// A literal "none" marks a message with no custom text; any other value becomes the row
		// text verbatim.
		if (m_msgdata.customMsg.Get() != "none") {
			strTemp = m_msgdata.customMsg.Get();

			if (ItemImageSprite) {
				ItemImageSprite.spriteName = strDefaultItemImage;
			}

			int itemIndex = 0;
			// TryParse leaves itemIndex at 0 for a non-numeric type. For example, "Gold" gives 0,
			// so currency types reach the switch below unless the table has key 0.
			int.TryParse(m_msgdata.type, out itemIndex);

			LogManager.ShowLog("Custom_m_msgdata.type :" + m_msgdata.type);
			LogManager.ShowLog("Custom_ItemIndex :" + itemIndex);

			// Icon priority: an explicit Sresource wins. Failing that, a "PCard" item takes its
			// face-slot sprite from the pilot card table, which must also hold this index. Any
			// other item keeps the default icon.
			if (DataTable.Instance.m_mapItemBase.ContainsKey(itemIndex) == true) {
				if(string.IsNullOrEmpty(DataTable.Instance.m_mapItemBase[itemIndex].Sresource) == false) {
					CItemBase itemData = DataTable.Instance.m_mapItemBase[itemIndex];
					string strResource = itemData.Sresource;
					
					if (ItemImageSprite) {
						ItemImageSprite.spriteName = strResource;
					}
				}else if(DataTable.Instance.m_mapItemBase[itemIndex].Type == "PCard") {
					CItemPilotCard itemData = DataTable.Instance.m_mapItemPilotCardData[itemIndex];
					string strResource = itemData.FaceslotResource;
					
					
					if (ItemImageSprite) {
						ItemImageSprite.spriteName = strResource;
					}
					
					isPCardBackgroundShow = true;
					pcardRank = itemData.PcardRank;
				}else {
					if(ItemImageSprite) {
						ItemImageSprite.spriteName = strDefaultItemImage;
					}
				}
			}else {
				// Currency types get fixed shop icons. Any other non-table type keeps the default
				// icon set above.
				switch (m_msgdata.type) {
					case "Life" : {
						if (ItemImageSprite) {
							ItemImageSprite.spriteName = "shop_item_oil";
                        }
                    } break;
					case "Gold" : {
						if (ItemImageSprite) {
							ItemImageSprite.spriteName = "shop_item_money";
						}
					} break;
					case "Medal" : {
						if (ItemImageSprite) {
							ItemImageSprite.spriteName = "shop_item_medal";
						}
					} break;
				}
			}
		}else {
			// Set the default first so that a failed lookup below still leaves a valid icon.
			if (ItemImageSprite) {
				ItemImageSprite.spriteName = strDefaultItemImage;
			}
			
			string senderID = string.Empty;
			// The first three characters are dropped to form the friend-dictionary key. For
			// example, a 10-character ID yields its last 7 characters. IDs of three characters or
			// fewer leave senderID empty.
			if(m_msgdata.senderId != string.Empty && m_msgdata.senderId != null && m_msgdata.senderId.Length > 3) {
				senderID = m_msgdata.senderId.Substring(3, m_msgdata.senderId.Length-3);
			}
			
			// A friend match is checked before the admin ID. A sender matching neither gets the
			// generic sender string.
			if (SocialManager.Instance.AppFriendInfoDictionary.ContainsKey(senderID) == true)
			{
				strTemp += string.Format(StringDictionary.GetString(1022), SocialManager.Instance.AppFriendInfoDictionary[senderID].NickName);
			}
			else if(m_msgdata.senderId == "valvoto_admin") 
			{
				strTemp += StringDictionary.GetString(13029);
			}
			else 
			{
				strTemp += StringDictionary.GetString(13030);
			}
			
			int itemIndex = 0;
			// Same parse as the custom branch: non-numeric types become 0.
			int.TryParse(m_msgdata.type, out itemIndex);

			if (DataTable.Instance.m_mapItemBase.ContainsKey(itemIndex) == true) {
				if(string.IsNullOrEmpty(DataTable.Instance.m_mapItemBase[itemIndex].Sresource) == false) {
					CItemBase itemData = DataTable.Instance.m_mapItemBase[itemIndex];
					string strResource = itemData.Sresource;
					
					
					if (ItemImageSprite) {
						ItemImageSprite.spriteName = strResource;
					}
				}else if(DataTable.Instance.m_mapItemBase[itemIndex].Type == "PCard") {
					CItemPilotCard itemData = DataTable.Instance.m_mapItemPilotCardData[itemIndex];
					string strResource = itemData.FaceslotResource;
					
					
					if (ItemImageSprite) {
						ItemImageSprite.spriteName = strResource;
					}
					
					isPCardBackgroundShow = true;
			    	pcardRank = itemData.PcardRank;
				}else {
					if (ItemImageSprite) {
                        ItemImageSprite.spriteName = strDefaultItemImage;
                    }
                }
						
						
			    // The item-name phrase is appended only for indexes found in the table. Currency
			    // types get just the sender phrase.
			    string strItem = StringDictionary.GetString(DataTable.Instance.m_mapItemBase[itemIndex].NameID);
			    strTemp += string.Format(StringDictionary.GetString(13031), strItem);
			} else {
				switch (m_msgdata.type) {
                    case "Life" : {
	                    if (ItemImageSprite) {
						    ItemImageSprite.spriteName = "shop_item_oil";
						}
					} break;
					case "Gold" : {
						if (ItemImageSprite) {
							ItemImageSprite.spriteName = "shop_item_money";
						}
					} break;
					case "Medal" : {
						if (ItemImageSprite) {
							ItemImageSprite.spriteName = "shop_item_medal";
						}
					} break;
				}
			}
		}

		// Colour is assigned only for pilot cards. The next line then shows or hides the
		// background to match, so a non-card item never displays it.
		if (isPCardBackgroundShow == true) {

			PilotCardBgSprite.color = PilotCard.GetBackgroundColor (pcardRank);
		}

		PilotCardBgSprite.gameObject.SetActive (isPCardBackgroundShow);

		if (ItemAmount) {
			// For example, an amount of 3 is shown as "x3".
			ItemAmount.text = "x" + m_msgdata.amount.ToString();
		}
		MainTextLabel.text = strTemp;
	}
	
	/// <summary>
	/// The epoch DateTime has Unspecified kind, which ToLocalTime treats as UTC. For example, 3600
	/// gives one hour past the epoch, expressed in the device's local zone.
	/// </summary>
	public DateTime UnixTimeStampToNormalDateTime(double unixTimeStamp)
	{
	    DateTime sZero = new DateTime(1970, 1, 1, 0, 0, 0, 0);

    	sZero = sZero.AddSeconds(unixTimeStamp).ToLocalTime();

    	return sZero;
	}

	/// <summary>
	/// The target's UID and nickname are stored on NetworkManager before RequestPlayerFind is
	/// issued with the same UID.
	/// </summary>
	public void FindPlayerForAppointBattle()
	{
		GameManager.Instance.DisplayLog (" FindPlayer(" + m_Historydata.TargetNick + ")");
		NetworkManager.Instance.AppointBattleMachingPlayerId = m_Historydata.TargetUID;
		NetworkManager.Instance.AppointBattleMachingPlayerNick = m_Historydata.TargetNick;
		NetworkManager.Instance.RequestPlayerFind(m_Historydata.TargetUID);
	}
	
	/// <summary>
	/// Returns without effect while MailUI reports a claim or refresh in progress. Otherwise it
	/// leaves a breadcrumb log entry and starts the receive coroutine.
	/// </summary>
	public void ReceiveIndividualGift() {
		if (GameManager.Instance.MainUI.MailUI.getMSGProcessing == true) {
            return;
		}
				
		CrittercismInit.SetLeaveBreadcrumb("Inbox _ Receiving one Item");
		StartCoroutine(ReceiveIndividualGiftIEnumerator());
	}
	
	/// <summary>
	/// Any conversion popup is awaited frame by frame, so MailUI.ReceiveMail is called only after
	/// the user dismisses the notice.
	/// </summary>
	IEnumerator ReceiveIndividualGiftIEnumerator() {
		int itemIndex = 0;
		
		bool ShowGlobalMsg = true;
		
		// Only numeric, nonzero types enter the ownership and global-message logic. Currency types
		// go straight to ReceiveMail with itemIndex 0.
		if(int.TryParse(m_msgdata.type, out itemIndex) == true) 
		{
			if(itemIndex != 0) 
			{
				// Conversion notices apply only to items the player already owns. The first table
				// that holds the index, checked in order fighter, turret, skin, pilot card,
				// decides which notice is shown.
				if(PlayerInfomation.Instance.Inven.ContainsKey(itemIndex) == true) 
				{
					if(DataTable.Instance.m_mapItemFighter.ContainsKey(itemIndex) == true) 
					{
						CItemFighter fighter = new CItemFighter();
						fighter = DataTable.Instance.m_mapItemFighter[itemIndex];
						
						string strFighterName = StringDictionary.GetString(fighter.NameID);
						
						int nAltProduct = 0;
						bool IsMedal = false;
						
						// Gold is checked before medals. If both prices are zero, nAltProduct
						// stays 0 and the gold-style message is used.
						if(fighter.AlterGold != 0) 
						{
							nAltProduct = fighter.AlterGold;
							IsMedal = false;
						} 
						else if(fighter.AlterMedal != 0) 
						{
							nAltProduct = fighter.AlterMedal;
							IsMedal = true;
						}
						
						string Msg = string.Empty;
						
						if(IsMedal) 
						{
							// If the string key is missing, Msg stays empty and the popup below
							// still opens with empty text.
							if(StringDictionary.IsContain(13197) == true) 
							{
								Msg = string.Format(StringDictionary.GetString(13197), strFighterName, nAltProduct);
							}
						}
						else
						{
							if(StringDictionary.IsContain(13196) == true) 
							{
								Msg = string.Format(StringDictionary.GetString(13196), strFighterName, nAltProduct);
							}
						}
						
						ShowGlobalMsg = false;
						
						GameManager.Instance.MainUI.StartSmallpopupUIByServerManager(string.Empty, Msg, false);
						
						// Polls bShowPopup once per frame until the popup closes.
						while(GameManager.Instance.MainUI.bShowPopup) 
						{	
							yield return null;
						}
					}
					else if(DataTable.Instance.m_mapTurretData.ContainsKey(itemIndex) == true) 
					{
						CItemTurret turret = new CItemTurret();
						turret = DataTable.Instance.m_mapTurretData[itemIndex];
					
						string strTurretName = StringDictionary.GetString(turret.NameID);
							
						int nAltProduct = 0;
						bool IsMedal = false;
							
						if(turret.AlterGold != 0) 
						{
							nAltProduct = turret.AlterGold;
							IsMedal = false;
						} 
						else if(turret.AlterMedal != 0) 
						{
							nAltProduct = turret.AlterMedal;
							IsMedal = true;
						}
						
						string Msg = string.Empty;
							
						if(IsMedal) 
						{
							if(StringDictionary.IsContain(13197) == true) 
							{
								Msg = string.Format(StringDictionary.GetString(13197), strTurretName, nAltProduct);
							}
						}
						else 
						{
							if(StringDictionary.IsContain(13196) == true) 
							{
								Msg = string.Format(StringDictionary.GetString(13196), strTurretName, nAltProduct);
							}
						}
							
						ShowGlobalMsg = false;
							
						GameManager.Instance.MainUI.StartSmallpopupUIByServerManager(string.Empty, Msg, false);
							
						while(GameManager.Instance.MainUI.bShowPopup) 
						{	
							yield return null;
						}
					} else if(DataTable.Instance.m_AllSkinData.ContainsKey(itemIndex)) 
					{
						FighterSkinData skin = new FighterSkinData();
						
						skin = DataTable.Instance.m_AllSkinData[itemIndex];
						
						bool bAlterPrice = false;
						
						// A skin converts only when it is maxed. For example, with SkinMaxLV 5 the
						// owned entry needs Skin 5 and SkinExp equal to
						// SkinLevelDiC[5].UpgradeNum; otherwise no popup appears.
						if(skin.SkinMaxLV == PlayerInfomation.Instance.Inven[itemIndex].Skin 
							&& skin.SkinLevelDiC[skin.SkinMaxLV].UpgradeNum == PlayerInfomation.Instance.Inven[itemIndex].SkinExp) 
						{
							bAlterPrice = true;
						}

						if(bAlterPrice == true) {					
                            string strSkinName = StringDictionary.GetString(skin.NameID);
							
							int nAltProduct = 0;
							bool IsMedal = false;
							
							if(skin.AlterGold != 0) 
							{
								nAltProduct = skin.AlterGold;
								IsMedal = false;
							}
							else if(skin.AlterMedal != 0) 
							{
								nAltProduct = skin.AlterMedal;
								IsMedal = true;
							}
							
							string Msg = string.Empty;
							
							if(IsMedal) 
							{
								if(StringDictionary.IsContain(13218) == true) 
								{
									Msg = string.Format(StringDictionary.GetString(13197), strSkinName, nAltProduct);
								}
							} 
							else 
							{
								if(StringDictionary.IsContain(13217) == true) 
								{
									Msg = string.Format(StringDictionary.GetString(13196), strSkinName, nAltProduct);
								}
							}
							
							ShowGlobalMsg = false;
							
							GameManager.Instance.MainUI.StartSmallpopupUIByServerManager(string.Empty, Msg, false);
							
							while(GameManager.Instance.MainUI.bShowPopup) 
							{	
								yield return null;
							}
						}
					}
					else if(DataTable.Instance.m_mapItemPilotCardData.ContainsKey(itemIndex)) 
					{
						CItemPilotCard itemPCard = DataTable.Instance.m_mapItemPilotCardData[itemIndex];
						bool bIsAlterPrice = false;
						
						if(PlayerInfomation.Instance.Inven.ContainsKey(itemIndex)) 
						{
							Invenitem invenItem = PlayerInfomation.Instance.Inven[itemIndex];
							int nMaxUpgrade = itemPCard.PcardUpgrade;		//업그레이드 최대치
							int nCurUpgrade = invenItem.PCardUpgrade;		//현재 업그레이드 몇인지
							int nNextPCardIndex = itemPCard.PcardUpgradeNum;//다음 업그레이드 할 테이블 인덱스, 업그레이드 할수있는 경우 0이아님
							int nLv = 0;									//레벨
							int nMaxLv = 0;									//최대 레벨
							int nRemainExp = 0;								//현재 레벨에서 남은 경험치
							int nLvExpMax = 0;								//현재 레벨에서 레벨업에 필요한 경험치
							
							// Derives the card's current level nLv from its accumulated exp so it
							// can be compared with PcardMaxLV.
							PilotCard.CalculatePilotCardLv(itemIndex, invenItem.PCardExp, out nRemainExp, out nLvExpMax, out nLv, out nMaxLv);
							
							// The card converts only when all three hold: the upgrade count has
							// reached PcardUpgrade, no further upgrade index exists
							// (PcardUpgradeNum is 0), and the level equals PcardMaxLV.
							if(nMaxUpgrade == nCurUpgrade && nNextPCardIndex == 0 && itemPCard.PcardMaxLV == nLv) 
							{
								bIsAlterPrice = true;
							}
						}
						
						if(bIsAlterPrice == true) 
						{
							string strPCardName = StringDictionary.GetString(itemPCard.NameID);
							
							int nAlterProduct = 0;
							bool bIsMedal = false;
							
							// Unlike the other branches, a zero gold price always selects medals,
							// even when AlterMedal is also zero.
							if(itemPCard.AlterGold != 0) 
							{
								nAlterProduct = itemPCard.AlterGold;
								bIsMedal = false;
							}
							else 
							{
								nAlterProduct = itemPCard.AlterMedal;
								bIsMedal = true;
							}
							
							string strMsg = string.Empty;
							
							if(bIsMedal) 
							{
								if(StringDictionary.IsContain(13218) == true) 
								{
									strMsg = string.Format(StringDictionary.GetString(13197), strPCardName, nAlterProduct);
								}
							}
							else 
							{
								if(StringDictionary.IsContain(13217) == true) 
								{
									strMsg = string.Format(StringDictionary.GetString(13196), strPCardName, nAlterProduct);
								}
							}
							
							ShowGlobalMsg = false;
							
							GameManager.Instance.MainUI.StartSmallpopupUIByServerManager(string.Empty, strMsg, false);
							
							while(GameManager.Instance.MainUI.bShowPopup) 
							{	
								yield return null;
							}
						}
					}
				}
				
				// Runs whether or not the item is owned. The request is routed by index range:
				// 1000000–1499999 aircraft, 1500000–1999999 skin, 2000000–2999999 turret, and
				// otherwise pilot-card table membership. For example, 1600000 is treated as a
				// skin. A request is sent only when CheckTypeGlobalValue approves it, and the
				// matching m_GlobalMessageData table must then hold the index.
				if(DataTable.Instance.m_mapItemBase.ContainsKey(itemIndex)) 
				{
				    if(1000000 <= itemIndex && itemIndex <= 1499999) 
					{
						if(AssetBundleManager.CheckTypeGlobalValue(EGlobalMessageType.AIRCRAFTE, itemIndex) == true) 
						{
						    GlobalMessageData globalMessage = DataTable.Instance.m_GlobalMessageData[(int)eMESSAGE.AIRCRAFT][itemIndex];
						    NetworkManager.Instance.RequestTypeGlobalMessage_New((int)globalMessage.eType, itemIndex, (int)globalMessage.eOutputType);
						}
					}
					else if(1500000 <= itemIndex && itemIndex <= 1999999) 
					{
					    if(AssetBundleManager.CheckTypeGlobalValue(EGlobalMessageType.SKIN, itemIndex) == true) 
						{
						    GlobalMessageData globalMessage = DataTable.Instance.m_GlobalMessageData[(int)eMESSAGE.SKIN][itemIndex];
						    NetworkManager.Instance.RequestTypeGlobalMessage_New((int)globalMessage.eType, itemIndex, (int)globalMessage.eOutputType);
						}
				    }
					else if(2000000 <= itemIndex && itemIndex <= 2999999) 
					{
					    if(AssetBundleManager.CheckTypeGlobalValue(EGlobalMessageType.TURRET, itemIndex) == true) 
						{
						    GlobalMessageData globalMessage = DataTable.Instance.m_GlobalMessageData[(int)eMESSAGE.TURRET][itemIndex];
						    NetworkManager.Instance.RequestTypeGlobalMessage_New((int)globalMessage.eType, itemIndex, (int)globalMessage.eOutputType);
                        }
				    } 
				    else if(DataTable.Instance.m_mapItemPilotCardData.ContainsKey(itemIndex)) 
					{
				        if(AssetBundleManager.CheckTypeGlobalValue(EGlobalMessageType.PILOTCARD, itemIndex) == true) 
						{
				            GlobalMessageData globalMessage = DataTable.Instance.m_GlobalMessageData[(int)eMESSAGE.PILOTCARD][itemIndex];
				            NetworkManager.Instance.RequestTypeGlobalMessage_New((int)globalMessage.eType, itemIndex, (int)globalMessage.eOutputType);
				        }
				    }
				}
			}
		}
		
		// MailUI performs the actual claim or random-box request. itemIndex is 0 here for
		// non-numeric types.
		if (GameManager.Instance.MainUI.MailUI) 
		{
		    GameManager.Instance.MainUI.MailUI.ReceiveMail(itemIndex, m_msgdata);
		}
	}
}

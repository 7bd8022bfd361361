/*
 * Fills one random box result entry: its name label, a result line, an icon sprite and either a
 * normal or a pilot card background. SetResultInfo looks the item up in the item table, or treats
 * it as gold, medal or fuel when the index is missing there. It then picks the result text from
 * the duplicate, enchant, level-up and over-count flags, in that order. It also appends a global
 * message record to the caller's buffer when the index falls in the aircraft, skin or turret
 * range, or is a pilot card, and the global-message check passes. Show and Hide toggle the object
 * and the GameObjectActivity flag together.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomBoxResultItem : MonoBehaviour {

	bool GameObjectActivity_;
	public bool GameObjectActivity
	{
		get { return GameObjectActivity_; }
	}

	public UILabel ItemDescription;
	public UILabel ItemResult;
	public UISprite ItemIcon;

	public UISprite NormalBgSprite;
	public UISprite PilotCardBgSprite;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Show()
	{
		GameObjectActivity_ = true;
		this.gameObject.SetActive(true);
	}

	public void Hide()
	{
		GameObjectActivity_ = false;
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// The buffer belongs to the caller and is only appended to here; RandomBoxResultUI sends and
	/// clears it when its window hides.
	/// </summary>
	public void SetResultInfo ( InRandomBoxItemInfo inRbInfo ,ref List<GlobalMessageData> GlobalMessageBuffer)
	{
		LogManager.ShowLogWarning("--------------------------------------------");
		LogManager.ShowLogWarning("SetResultInfo");
		LogManager.ShowLogWarning("--------------------------------------------");
		string strItemName = string.Empty;
		string strItemDesc = string.Empty;
		CItemBase pItemBase = null;

		// Indexes missing from the item table are treated as currency keyed by a one-letter
		// ItemType, and the sprite name becomes the matching shop icon.
		if (DataTable.Instance.m_mapItemBase.ContainsKey(inRbInfo.ItemIndex) == false) 
		{
			// 이런 경우는 재화일 경우
			if(inRbInfo.ItemType == "G")
			{
				// 골드일 경우
				strItemName = StringDictionary.GetString("골드");
				strItemDesc = "shop_item_money";
			}
			else if(inRbInfo.ItemType == "M")
			{
				// 훈장일 경우
				strItemName = StringDictionary.GetString("훈장");
				strItemDesc = "shop_item_medal";
			}
			else if(inRbInfo.ItemType == "L")
			{
				// 연료일 경우 
				strItemName = StringDictionary.GetString("연료");
				strItemDesc = "shop_item_oil";
			}
			else
			{
				// Any other type shows an error popup and returns before the labels, icon,
				// backgrounds or global message are touched, so they are left as they were.
				LogManager.ShowLogWarning("InRandomInfo Index : " + inRbInfo.ItemIndex + " /  Type : " + inRbInfo.ItemType);
				GameManager.Instance.MainUI.StartSmallopupUI (string.Empty, 
				                                              StringDictionary.GetString ("정상적인아이템정보가아닙니다"), 
				                                              false, 
				                                              null, 
				                                              null, 
				                                              string.Empty);
				return;
			}
		}
		else
		{
			pItemBase = DataTable.Instance.m_mapItemBase[inRbInfo.ItemIndex];

			// Pilot cards use the face slot sprite and a background coloured by rank; the pilot
			// card table is indexed directly here, so the card must also be present in it.
			if("PCard" == pItemBase.Type)
			{
				CItemPilotCard pilotData = DataTable.Instance.m_mapItemPilotCardData[inRbInfo.ItemIndex];
				strItemDesc = pilotData.FaceslotResource;
				PilotCardBgSprite.color = PilotCard.GetBackgroundColor(pilotData.PcardRank);
				PilotCardBgSprite.gameObject.SetActive(true);
				NormalBgSprite.gameObject.SetActive(false);
			}
			else
			{
				strItemDesc = pItemBase.Sresource;
				PilotCardBgSprite.gameObject.SetActive(false);
				NormalBgSprite.gameObject.SetActive(true);
			}
			strItemName = StringDictionary.GetString( pItemBase.NameID );
		}

		// 아이템 이름 최종 설정
		if(ItemDescription != null)
		{
			// With a name of N and an ItemCount of 500 the label reads "N x 500"; duplicate skins
			// and pilot cards overwrite this label below.
			ItemDescription.text = strItemName + " x " + inRbInfo.ItemCount.ToString();
		}

		// 결과 정보 설정
		if(ItemResult != null)
		{
			string strResult = string.Empty;

			// Only the first matching case adds text: duplicate, then enchanted, then level-up,
			// then OverItemCount above zero, and otherwise string 23013.
			if(inRbInfo.IsDuplicated == true)
			{

				// 스킨 같은 경우는 이름 앞에 없는 스킨입니다가 붙는다.
				if(DataTable.Instance.m_AllSkinData.ContainsKey(inRbInfo.ItemIndex) == true && ItemDescription != null)
				{
					ItemDescription.text = strItemName + " " +  string.Format(StringDictionary.GetString(23023),strItemName);
				}

				if(DataTable.Instance.m_mapItemPilotCardData.ContainsKey(inRbInfo.ItemIndex) == true && ItemDescription != null)
				{
					ItemDescription.text = strItemName + " " +  string.Format(StringDictionary.GetString(23023),strItemName);
				}

				{
					// When medals are given, the text carries both the gold and medal amounts;
					// otherwise it shows only gold.
					if(inRbInfo.DuplicateMedal > 0)
					{
						// "골드 xx과 훈장 xx으로 변경됩니다."
						strResult += string.Format(StringDictionary.GetString(23017),inRbInfo.DuplicateGold , inRbInfo.DuplicateMedal);
					}
					else
					{
						// "골드 xx으로 변경됩니다."
						strResult += string.Format(StringDictionary.GetString(23016),inRbInfo.DuplicateGold , inRbInfo.DuplicateGold);
					}
				}
			}
			else if(inRbInfo.IsEnchanted)
			{
				if(DataTable.Instance.m_AllSkinData.ContainsKey(inRbInfo.ItemIndex) == true)
				{
					// 스킨 강화 
					if(inRbInfo.EnchantLvBegin == inRbInfo.EnchantLvEnd)
					{
						string strEnchantInfo = inRbInfo.EnchantExpEnd.ToString() + " / " +
							DataTable.Instance.m_AllSkinData[inRbInfo.ItemIndex].SkinLevelDiC[inRbInfo.EnchantLvEnd].UpgradeNum.ToString();
						strResult += string.Format(StringDictionary.GetString(23015) , strEnchantInfo);
					}
					else
					{
						string tempStrEnchantLvLimit = StringDictionary.GetString(23014);

						if(inRbInfo.EnchantExpEnd == 0)
						{
							string[] strsEL = tempStrEnchantLvLimit.Split(',');
							
							if(strsEL.Length > 0)
							{
								// ",000"은 횟수가 "0/000"으로 표시될때 "0", "000"에 대한 처리가 되지 않았으므로 ","로 분리하여 앞부분에 강화레벨만 처리
								strResult += string.Format(strsEL[0] , inRbInfo.EnchantLvEnd);
							}
							else
							{
								string strEnchantInfo = inRbInfo.EnchantExpEnd.ToString() + " / " +
									DataTable.Instance.m_AllSkinData[inRbInfo.ItemIndex].SkinLevelDiC[inRbInfo.EnchantLvEnd].UpgradeNum.ToString();
								
								strResult += string.Format(tempStrEnchantLvLimit
							                           , inRbInfo.EnchantLvEnd
							                           , strEnchantInfo);
							}
						}
						else
						{
							// With experience left over after a level change, string 23014 is
							// filled with both the new level and the experience over UpgradeNum.
							string strEnchantInfo = inRbInfo.EnchantExpEnd.ToString() + " / " +
								DataTable.Instance.m_AllSkinData[inRbInfo.ItemIndex].SkinLevelDiC[inRbInfo.EnchantLvEnd].UpgradeNum.ToString();
							
							strResult += string.Format(tempStrEnchantLvLimit
					           , inRbInfo.EnchantLvEnd
					           , strEnchantInfo);
						}
					}
				}
				else if(DataTable.Instance.m_mapItemPilotCardData.ContainsKey(inRbInfo.ItemIndex) == true)
				{
					// Index equal to TargetIndex means the card enchanted itself and shows its
					// progress; otherwise the target's SubType is shown as the level reached,
					// using string 23024.
					if(inRbInfo.PilotData.Index == inRbInfo.PilotData.TargetIndex)
					{
						string strEnchantInfo = inRbInfo.PilotData.EnchantLvEnd.ToString() + " / " +
							DataTable.Instance.m_mapItemPilotCardData[inRbInfo.PilotData.TargetIndex].PcardUpgradeNum.ToString();
						
						strResult += string.Format(StringDictionary.GetString(23015) , strEnchantInfo);
					}
					else
					{
						string tempStrEnchantLvLimit = StringDictionary.GetString(23024);

						int EnchantLvEnd = 1;
						// TryParse writes 0 into EnchantLvEnd when SubType is not an integer,
						// replacing the starting value of 1.
						int.TryParse( DataTable.Instance.m_mapItemPilotCardData[inRbInfo.PilotData.TargetIndex].SubType , out EnchantLvEnd);

						strResult += string.Format(tempStrEnchantLvLimit
					                           , EnchantLvEnd);

					}
				}
			}
			else if(inRbInfo.IsLvExpUp)
			{
				// Level-up text is built only for pilot cards; any other item with IsLvExpUp
				// leaves the result line empty.
				if(inRbInfo.IsPilotCardData == true)
				{
					string tempStrEnchantLvLimit = StringDictionary.GetString(23014);

					// ",000"은 횟수가 "0/000"으로 표시될때 "0", "000"에 대한 처리가 되지 않았으므로 ","로 분리하여 앞부분에 강화레벨만 처리
					string[] strsEL = tempStrEnchantLvLimit.Split(',');

					if(strsEL.Length > 0)
					{
						strResult += string.Format(strsEL[0] , inRbInfo.PilotData.LvUpEnd);
					}
					else
					{
						string tempStrLvUpLimit = StringDictionary.GetString("LV로상승");
						
						strResult += string.Format(tempStrLvUpLimit
				                           , inRbInfo.PilotData.LvUpEnd);
					}
				}
			}
			else if(inRbInfo.OverItemCount > 0)
			{
				strResult += string.Format(StringDictionary.GetString(23018),inRbInfo.OverItemCount);
			}
			else
			{
				LogManager.ShowLogWarning("inRbInfo.IsDuplicated == false  " + inRbInfo.DuplicateGold.ToString() + " / " + inRbInfo.DuplicateMedal.ToString());
				strResult += StringDictionary.GetString(23013);
			}

			ItemResult.text = strResult;
		}

		// 글로벌 메시지 
		// ( 결과 아이템이 전체 공개인 경우 메시지를 설정 )
		GlobalMessageData tempGlobalMsg = null;
		// Index bands pick the global message type: 1000000–1499999 aircraft, 1500000–1999999
		// skins and 2000000–2999999 turrets, and anything else is checked as a pilot card. Each
		// branch copies the type, Index, TypeCount and output type from the table row into a new
		// record.
		if( 1000000 <= inRbInfo.ItemIndex && 1499999 >= inRbInfo.ItemIndex)
		{
			// 항공기
			if(AssetBundleManager.CheckTypeGlobalValue(EGlobalMessageType.AIRCRAFTE , inRbInfo.ItemIndex))
			{
				tempGlobalMsg  = new GlobalMessageData();
				GlobalMessageData GMsg = DataTable.Instance.m_GlobalMessageData [(int)EGlobalMessageType.AIRCRAFTE] [inRbInfo.ItemIndex];
				tempGlobalMsg .eType = EGlobalMessageType.AIRCRAFTE;
				tempGlobalMsg .Index = GMsg.Index;
				tempGlobalMsg .TypeCount = GMsg.TypeCount;
				tempGlobalMsg .eOutputType = GMsg.eOutputType;
				GlobalMessageBuffer.Add(tempGlobalMsg);
			}
		}
		else if( 1500000 <= inRbInfo.ItemIndex && 1999999 >= inRbInfo.ItemIndex) 
		{
			// 스킨
			if(AssetBundleManager.CheckTypeGlobalValue(EGlobalMessageType.SKIN , inRbInfo.ItemIndex))
			{
				tempGlobalMsg  = new GlobalMessageData();
				GlobalMessageData GMsg  = DataTable.Instance.m_GlobalMessageData [(int)EGlobalMessageType.SKIN] [inRbInfo.ItemIndex];
				tempGlobalMsg .eType = EGlobalMessageType.SKIN;
				tempGlobalMsg .Index = GMsg.Index;
				tempGlobalMsg.TypeCount = GMsg.TypeCount;
				tempGlobalMsg .eOutputType = GMsg.eOutputType;
				GlobalMessageBuffer.Add(tempGlobalMsg);
			}
		}
		else if( 2000000 <= inRbInfo.ItemIndex && 2999999 >= inRbInfo.ItemIndex)
		{
			// 터렛
			if(AssetBundleManager.CheckTypeGlobalValue(EGlobalMessageType.TURRET , inRbInfo.ItemIndex))
			{
				tempGlobalMsg  = new GlobalMessageData();
				GlobalMessageData GMsg  = DataTable.Instance.m_GlobalMessageData [(int)EGlobalMessageType.TURRET] [inRbInfo.ItemIndex];
				tempGlobalMsg .eType = EGlobalMessageType.TURRET;
				tempGlobalMsg .Index = GMsg.Index;
				tempGlobalMsg.TypeCount = GMsg.TypeCount;
				tempGlobalMsg .eOutputType = GMsg.eOutputType;
				GlobalMessageBuffer.Add(tempGlobalMsg);
			}
		}
		else if(DataTable.Instance.m_mapItemPilotCardData.ContainsKey(inRbInfo.ItemIndex) == true)
		{
			// 파일럿 카드
			if(AssetBundleManager.CheckTypeGlobalValue(EGlobalMessageType.PILOTCARD , inRbInfo.ItemIndex))
			{
				tempGlobalMsg  = new GlobalMessageData();
				GlobalMessageData GMsg  = DataTable.Instance.m_GlobalMessageData [(int)EGlobalMessageType.PILOTCARD] [inRbInfo.ItemIndex];
				tempGlobalMsg .eType = EGlobalMessageType.PILOTCARD;
				tempGlobalMsg .Index = GMsg.Index;
				tempGlobalMsg.TypeCount = GMsg.TypeCount;
				tempGlobalMsg .eOutputType = GMsg.eOutputType;
				GlobalMessageBuffer.Add(tempGlobalMsg);
			}
		}

		// 아이템 아이콘 설정
		if(ItemIcon != null)
		{
			ItemIcon.spriteName = strItemDesc;
		}

		// Runs after the earlier background choice and overrides it, taking the rank from SubType:
		// a SubType of "3" gives the colour for rank 3, and a non-numeric SubType makes TryParse
		// give rank 0.
		if(DataTable.Instance.m_mapItemPilotCardData.ContainsKey(inRbInfo.ItemIndex) == true)
		{
			NormalBgSprite.gameObject.SetActive(false);
			PilotCardBgSprite.gameObject.SetActive(true);

			int nRank = 1;
			CItemPilotCard PilotCardItemData = DataTable.Instance.m_mapItemPilotCardData[inRbInfo.ItemIndex];
			int.TryParse(PilotCardItemData.SubType , out nRank);

			PilotCardBgSprite.color = PilotCard.GetBackgroundColor(nRank);
		}
		else
		{
			NormalBgSprite.gameObject.SetActive(true);
			PilotCardBgSprite.gameObject.SetActive(false);
		}

	}
}

/*
 * Fills one row of a league reward list. It sets the title and up to three reward icons with
 * counts, and lights the row's background when the player's rank, league or season points match
 * the row. Each setter checks a reward id with FindItemindex and picks its sprite with
 * GetItemSpriteName. Both accept ids in the item base table or the Medal, Gold and Life reward
 * types. The setters store the shown ids in ItemIndex so that the Push...ItemImage handlers can
 * open a fighter or skin detail window for the tapped slot.
 */
using UnityEngine;
using System;

public class LeagueRewardListItem : MonoBehaviour {
	public UILabel		TitleLabel;
	public UILabel[]	RewardLabel;
	public UISprite[]	RewardSprite;
	public UISprite		BackgroundOnSprite;
	public bool	 		GameObjectActivity;
	
	/// <summary>
	/// Item id shown in each of the first three reward slots, read by slot position in the push
	/// handlers; a slot never filled keeps 0.
	/// </summary>
	private int[] ItemIndex = new int[3];

	void Start () {
	}

	void Update () {
	}

	public void SetRewardListItem_Ace( LeagueRewardUI.LeagueReward.AceLeagueRewardInfo kInfo, int iMyRank )
	{
		if(TitleLabel != null)
		{
			TitleLabel.text = GetTitleLabel( kInfo.BeginRank, kInfo.EndRank );
			TitleLabel.gameObject.SetActive(true);
		}

		var rewarditems = kInfo.RewardItems;
		for (int i = 0; i < rewarditems.Count; i++)
		{
			var item = rewarditems[i];
			// Rewards with a count of zero or less are skipped entirely, leaving that slot's
			// widgets as the prefab had them.
			if(0 < item.Count)
			{
				// An id that FindItemindex can't resolve hides the slot's icon, count and marker
				// instead of showing an empty sprite.
				if(false == FindItemindex(item.ItemIDX))
				{
					RewardSprite[i].gameObject.SetActive(false);
					RewardLabel[i].gameObject.SetActive(false);
					// Sprite i+3 is the marker paired with slot i; the length check lets prefabs
					// that have no markers carry only the slot sprites.
					if(RewardSprite.Length > i + 3)
					{
						RewardSprite[i+3].gameObject.SetActive(false);
					}
				}
				else
				{
					RewardLabel[i].text = String.Format("{0:n0}", item.Count);
					RewardSprite[i].spriteName = GetItemSpriteName(item.ItemIDX);

					// The marker is shown only for fighter or skin rewards, which are the ids
					// OnPushItemImage can open.
					if(	DataTable.Instance.m_mapItemFighter.ContainsKey(rewarditems[i].ItemIDX) ||
						DataTable.Instance.m_AllSkinData.ContainsKey(rewarditems[i].ItemIDX))
					{
						if(RewardSprite.Length > i + 3)
						{
							RewardSprite[i+3].gameObject.SetActive(true);
						}
					}
					else
					{
						if(RewardSprite.Length > i + 3)
						{
							RewardSprite[i+3].gameObject.SetActive(false);
						}
					}
					RewardLabel[i].gameObject.SetActive(true);
					RewardSprite[i].gameObject.SetActive(true);
					// Storing the id here is what lets the matching Push handler open the detail
					// window for this slot.
					ItemIndex[i] = item.ItemIDX;
				}
			}
		}

		// Both bounds are inclusive: with BeginRank 11, EndRank 50 and iMyRank 11 the row lights
		// up. The background is only ever switched on here, never off.
		if(kInfo.BeginRank <= iMyRank && iMyRank <= kInfo.EndRank)
		{
			BackgroundOnSprite.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// One rank prints alone and a range prints with "~", e.g. 1 and 1 give "1", and 11 and 50 give
	/// "11~50"; n0 adds group separators for the current culture.
	/// </summary>
	string GetTitleLabel( int iBeginRank, int iEndRank )
	{
		if(iBeginRank == iEndRank)
		{
			return String.Format("{0:n0}", iBeginRank);
		}
		
		return String.Format("{0:n0}~{1:n0}", iBeginRank, iEndRank);
	}

	/// <summary>
	/// Uses the same slot logic as the Ace setter, but the title is the league's display name and
	/// the row is lit for the player's current regular league.
	/// </summary>
	public void SetRewardListItem_Involve( LeagueRewardUI.LeagueReward.InvolveRewardInfo kInfo )
	{
		if(TitleLabel != null)
		{
			TitleLabel.text = GameManager.Instance.GetRegularLeagueName(kInfo.LeagueName);
			TitleLabel.gameObject.SetActive(true);
		}

		var rewarditems = kInfo.RewardItems;
		for (int i = 0; i < rewarditems.Count; i++)
		{
			var item = rewarditems[i];
			if(0 < item.Count)
			{
				if(false == FindItemindex(item.ItemIDX))
				{
					RewardSprite[i].gameObject.SetActive(false);
					RewardLabel[i].gameObject.SetActive(false);
					if(RewardSprite.Length > i + 3)
					{
						RewardSprite[i+3].gameObject.SetActive(false);
					}
				}
				else
				{
					RewardLabel[i].text = String.Format("{0:n0}", item.Count);
					string rewardtype = GetItemSpriteName(item.ItemIDX);

					RewardSprite[i].spriteName = rewardtype;
					RewardLabel[i].text = String.Format("{0:n0}", item.Count);
					
					if(	DataTable.Instance.m_mapItemFighter.ContainsKey(rewarditems[i].ItemIDX) ||
					   DataTable.Instance.m_AllSkinData.ContainsKey(rewarditems[i].ItemIDX))
					{
						if(RewardSprite.Length > i + 3)
						{
							RewardSprite[i+3].gameObject.SetActive(true);
						}
					}
					else
					{
						if(RewardSprite.Length > i + 3)
						{
							RewardSprite[i+3].gameObject.SetActive(false);
						}
					}

					RewardLabel[i].gameObject.SetActive(true);
					RewardSprite[i].gameObject.SetActive(true);
					ItemIndex[i] = item.ItemIDX;
				}
			}
		}

		// Plain string equality, so the parsed name must match the player's league name exactly,
		// including case.
		if(kInfo.LeagueName == PlayerInfomation.Instance.RegularLeagueName)
		{
			BackgroundOnSprite.gameObject.SetActive(true);
		}
	}

	//정규리그 공헌도
	public void SetRewardListItem_GP( REWARD_CONTRIBUTION kInfo, int iMyRBattleSeasonPoint)
	{
		// GP rows use the slots differently: labels 0 and 1 show the min and max contribution,
		// sprite 2 shows the reward icon and label 2 shows whether the purchase is available.
		if(TitleLabel != null)
		{
			TitleLabel.text = StringDictionary.GetString(kInfo.ContributionTitleID);
			TitleLabel.gameObject.SetActive(true);
		}

		// For an unknown reward id only the range labels and the icon are hidden; label 2 and the
		// background stay as the prefab had them.
		if(FindItemindex(kInfo.ContributionRewardIndex) == false)
		{
			RewardLabel[0].gameObject.SetActive(false);
			RewardLabel[1].gameObject.SetActive(false);
			RewardSprite[2].gameObject.SetActive(false);
		}
		else
		{
			RewardLabel[0].text = kInfo.MinContributionValue.ToString();
			RewardLabel[1].text = kInfo.MaxContributionValue.ToString();
			RewardLabel[0].gameObject.SetActive(true);
			RewardLabel[1].gameObject.SetActive(true);
			RewardSprite[2].spriteName = GetItemSpriteName(kInfo.ContributionRewardIndex);
			RewardSprite[2].gameObject.SetActive(true);

			//구매 여부
			if(iMyRBattleSeasonPoint >= kInfo.MinContributionValue)
				RewardLabel[2].text = StringDictionary.GetString("구매가능");
			else
				RewardLabel[2].text = StringDictionary.GetString("구매불가");
			
			RewardLabel[2].gameObject.SetActive(true);

			// The range is inclusive. With min 100, max 199 and 250 points, the row shows as
			// purchasable but is not lit; with 150 points it is both.
			if(kInfo.MinContributionValue <= iMyRBattleSeasonPoint && iMyRBattleSeasonPoint <= kInfo.MaxContributionValue)
			{
				BackgroundOnSprite.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Succeeds for any id in the item base table, or for an id equal to the Medal, Gold or Life
	/// enum value; any other id is logged and rejected.
	/// </summary>
	private bool	FindItemindex(int iItemIndex)
	{
		if(DataTable.Instance.m_mapItemBase.ContainsKey(iItemIndex))
		{
			return true;
		}

		switch((LeagueRewardItemType)iItemIndex)
		{
		case LeagueRewardItemType.LeagueRewardItemType_Medal:
		case LeagueRewardItemType.LeagueRewardItemType_Gold:
		case LeagueRewardItemType.LeagueRewardItemType_Life:
			return true;
		}
		LogManager.ShowLog("Don find League Rewaed Itemindex = " + iItemIndex);
		return false;
	}

	/// <summary>
	/// Uses the same lookup order as FindItemindex: a table entry's Sresource first, then fixed
	/// shop sprites for the three built-in types, else an empty name.
	/// </summary>
	private string	GetItemSpriteName(int iItemIndex)
	{
		string sLeagueRewardTypeString = null;
		if(DataTable.Instance.m_mapItemBase.ContainsKey(iItemIndex))
		{
			sLeagueRewardTypeString = DataTable.Instance.m_mapItemBase[iItemIndex].Sresource;
		}
		else
		{
			switch((LeagueRewardItemType)iItemIndex)
			{
			case LeagueRewardItemType.LeagueRewardItemType_Gold:
				sLeagueRewardTypeString = "shop_item_money";
				break;
			case LeagueRewardItemType.LeagueRewardItemType_Medal:
				sLeagueRewardTypeString = "shop_item_medal";
				break;
			case LeagueRewardItemType.LeagueRewardItemType_Life:
				sLeagueRewardTypeString = "shop_item_oil";
				break;
			default:
				sLeagueRewardTypeString = String.Empty;
				break;
			}
		}
		LogManager.ShowLog("LeagueList(" + iItemIndex + ").Sresource = " + sLeagueRewardTypeString);
		return sLeagueRewardTypeString;
	}


	void SetHighLight()
	{
	}

	/// <summary>
	/// Each push handler passes the id stored for its slot by the last setter call, or 0 if that
	/// slot was never filled.
	/// </summary>
	void PushFirstItemImage()
	{
		LogManager.ShowLogWarning("LeagueRewardListItem::PushFirstItemImage()");
		OnPushItemImage(ItemIndex[0]);
	}

	void PushSecondItemImage()
	{
		LogManager.ShowLogWarning("LeagueRewardListItem::PushSecondItemImage()");
		OnPushItemImage(ItemIndex[1]);
	}

	void PushThirdItemImage()
	{
		LogManager.ShowLogWarning("LeagueRewardListItem::PushThirdItemImage()");
		OnPushItemImage(ItemIndex[2]);
	}

	/// <summary>
	/// Fighter ids open the enchant window for that fighter. Skin ids open it for the skin's
	/// SkinUseFighterIndex1 fighter plus the skin, but only if that fighter exists. Any other id,
	/// including the currency rewards, does nothing.
	/// </summary>
	void OnPushItemImage(int itemindex)
	{
		LogManager.ShowLogWarning("LeagueRewardListItem::OnPushItemImage(" + itemindex + ")");

		if(DataTable.Instance.m_mapItemFighter.ContainsKey(itemindex))
		{
			GameManager.Instance.MainUI.StartEnchantWindowUI(false, itemindex, 0, 0, 0, 0, 0);
			return;
		}
		if(DataTable.Instance.m_AllSkinData.ContainsKey(itemindex))
		{
			int iFighterIndex = 0;
			iFighterIndex = DataTable.Instance.m_AllSkinData[itemindex].SkinUseFighterIndex1;
			
			if(DataTable.Instance.m_mapItemFighter.ContainsKey(iFighterIndex))
			{
				GameManager.Instance.MainUI.StartEnchantWindowUI(false, iFighterIndex, itemindex, 0, 0, 0, 0);
				return;
			}
		}
	}
}

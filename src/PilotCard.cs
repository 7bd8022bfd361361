using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A pilot card: face, name, rank and level on a background coloured by rank. The static helpers
/// read the card tables for the screens that show cards.
/// </summary>
public class PilotCard : MonoBehaviour
{
	public UITexture CardTexture;
	public UISprite FaceSprite;
	public UISprite BackgroundSprite;
	public UILabel NameLabel;
	public UILabel RankLabel;
	public UILabel LevelLabel;
	public UISlider ExpSlider;

	public ECardDisplayType DisplayType = ECardDisplayType.ECDP_HOME;
	public PilotCardItemInfo CardInfo;

	// Background colours by rank, from 1; ranks above 5 are the rare cards.
	static readonly Color[] ms_RankColors =
	{
		new Color(0.5f, 0.5f, 0.5f),
		new Color(1f, 1f, 1f),
		new Color(0.4f, 0.85f, 0.3f),
		new Color(0.3f, 0.6f, 1f),
		new Color(0.7f, 0.4f, 1f),
		new Color(1f, 0.6f, 0.2f),
		new Color(1f, 0.3f, 0.3f),
		new Color(1f, 0.85f, 0.2f),
	};

	public static Color GetBackgroundColor(int nRank)
	{
		if (nRank < 0)
		{
			nRank = 0;
		}
		if (nRank >= ms_RankColors.Length)
		{
			nRank = ms_RankColors.Length - 1;
		}
		return ms_RankColors[nRank];
	}

	/// <summary>
	/// Level of card nIndex with nExp experience, from its level rows (PCardExp is the experience
	/// a level needs for the next): what is left in the level, what the level needs, the level
	/// and the card's top level.
	/// </summary>
	public static void CalculatePilotCardLv(int nIndex, int nExp, out int nRemainExp, out int nLvExpMax, out int nLv, out int nMaxLv)
	{
		nRemainExp = nExp;
		nLvExpMax = 0;
		nLv = 1;
		nMaxLv = 1;

		if (!DataTable.Instance.m_mapItemPilotCardData.ContainsKey(nIndex))
		{
			return;
		}
		CItemPilotCard cardData = DataTable.Instance.m_mapItemPilotCardData[nIndex];
		nMaxLv = cardData.PcardMaxLV > 0 ? cardData.PcardMaxLV : 1;

		Dictionary<int, PilotCardData> levels = cardData.mMapPilotCardDataByLevel;
		if (levels == null)
		{
			return;
		}
		while (nLv < nMaxLv && levels.ContainsKey(nLv))
		{
			int need = levels[nLv].PCardExp;
			if (need <= 0 || nRemainExp < need)
			{
				break;
			}
			nRemainExp -= need;
			nLv++;
		}
		if (levels.ContainsKey(nLv))
		{
			nLvExpMax = levels[nLv].PCardExp;
		}
		if (nLv >= nMaxLv)
		{
			nRemainExp = 0;
		}
	}

	/// <summary>
	/// Card nIndex as the screens show it; false (and null) when the item table has no such card.
	/// </summary>
	public static bool ConvertForPilotCard(int nIndex, out PilotCardItemInfo info)
	{
		info = null;
		if (!DataTable.Instance.m_mapItemPilotCardData.ContainsKey(nIndex))
		{
			return false;
		}
		CItemPilotCard cardData = DataTable.Instance.m_mapItemPilotCardData[nIndex];

		info = new PilotCardItemInfo();
		info.Index = nIndex;
		info.strName = StringDictionary.GetString(cardData.NameID);
		info.PcardRank = cardData.PcardRank;
		info.strFaceResourceName = cardData.FaceslotResource;
		info.strCardResourceName = cardData.Cresource;
		info.bReversal = cardData.ReversalType == 1;

		int nExp = 0;
		if (PlayerInfomation.Instance.Inven.ContainsKey(nIndex))
		{
			nExp = PlayerInfomation.Instance.Inven[nIndex].PCardExp;
			info.nUpgrade = PlayerInfomation.Instance.Inven[nIndex].PCardUpgrade;
		}
		CalculatePilotCardLv(nIndex, nExp, out info.nRemainExp, out info.nLevelExpMax, out info.nLevel, out info.nMaxLevel);
		return true;
	}

	public void Show(ECardDisplayType eDisplayType, PilotCardItemInfo info)
	{
		DisplayType = eDisplayType;
		CardInfo = info;
		gameObject.SetActive(true);
		if (info == null)
		{
			return;
		}

		if (CardTexture)
		{
			CardTexture.mainTexture = (Texture)Resources.Load(info.strCardResourceName);
		}
		if (FaceSprite)
		{
			FaceSprite.spriteName = info.strFaceResourceName;
		}
		if (BackgroundSprite)
		{
			BackgroundSprite.color = GetBackgroundColor(info.PcardRank);
		}
		if (NameLabel)
		{
			NameLabel.text = info.strName;
		}
		if (RankLabel)
		{
			RankLabel.text = info.PcardRank.ToString();
		}
		if (LevelLabel)
		{
			LevelLabel.text = "Lv." + info.nLevel.ToString();
		}
		if (ExpSlider)
		{
			ExpSlider.sliderValue = info.nLevelExpMax > 0 ? (float)info.nRemainExp / info.nLevelExpMax : 1f;
		}
	}

	public void SetLevel(int nLevel)
	{
		if (CardInfo != null)
		{
			CardInfo.nLevel = nLevel;
		}
		if (LevelLabel)
		{
			LevelLabel.text = "Lv." + nLevel.ToString();
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}

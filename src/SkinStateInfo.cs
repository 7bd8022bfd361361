using UnityEngine;

/// <summary>
/// The hangar's skin panel: the skin shown on the fighter, its level, whether it is locked (and
/// how to unlock it), and its sale.
/// </summary>
[System.Serializable]
public class SkinStateInfo
{
	public GameObject SkinStateObject;
	public UILabel SkinNameLabel;
	public UILabel SkinLevelLabel;
	public UILabel SkinDescLabel;
	public GameObject LockObject;
	public UILabel LockDescLabel;
	public GameObject SellButtonObject;

	FighterSkinData m_CurrSkin = null;

	public void Show()
	{
		if (SkinStateObject)
		{
			SkinStateObject.SetActive(true);
		}
	}

	public void Hide()
	{
		if (SkinStateObject)
		{
			SkinStateObject.SetActive(false);
		}
	}

	public void SetSkinInfo(CItemFighter pfighter, FighterSkinData skinData, bool IsLock, string strUnLockDescription)
	{
		m_CurrSkin = skinData;

		if (SkinNameLabel)
		{
			SkinNameLabel.text = StringDictionary.GetString(skinData.NameID);
		}
		if (SkinDescLabel)
		{
			SkinDescLabel.text = StringDictionary.GetString(skinData.Description);
		}

		bool bOwned = PlayerInfomation.Instance.Inven.ContainsKey(skinData.Index);
		if (SkinLevelLabel)
		{
			int nLevel = bOwned ? PlayerInfomation.Instance.Inven[skinData.Index].Skin : 0;
			SkinLevelLabel.text = bOwned ? string.Format("Lv.{0}/{1}", nLevel, skinData.SkinMaxLV) : string.Empty;
		}
		if (LockObject)
		{
			LockObject.SetActive(IsLock);
		}
		if (LockDescLabel)
		{
			LockDescLabel.text = IsLock ? strUnLockDescription : string.Empty;
		}
		if (SellButtonObject)
		{
			SellButtonObject.SetActive(bOwned && DataTable.Instance.m_Surviceflag.bSellSkin);
		}
	}

	/// <summary>
	/// The sale was confirmed ("SellSkin" popup): the shown skin is sold.
	/// </summary>
	public void OnSellSkinItem()
	{
		if (m_CurrSkin != null)
		{
			ServerManager.Instance.SellSkinItem(m_CurrSkin.Index);
		}
	}
}

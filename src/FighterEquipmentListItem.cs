using UnityEngine;

/// <summary>
/// A fighter (list type 0) or a skin (list type 1) in FighterEquipmentUI's lists, with the sortie
/// slot it takes (-1: none). A tap reports it to FighterEquipmentUI.
/// </summary>
public class FighterEquipmentListItem : MonoBehaviour
{
	public UISprite FighterSprite;
	public UILabel NameLabel;
	public UILabel SlotNameLabel;
	public GameObject HighLightObject;

	public int Index = 0;				// fighter
	public int SkinIndex = 0;			// skin on it, 0 for none
	public int SelectedSlotIdx = -1;	// sortie slot
	public int ListType = 0;			// 0 fighter list, 1 skin list

	string m_strFighterSprite = string.Empty;

	/// <summary>
	/// A fighter of the list: kItem the fighter, kSkin the skin it wears (or null).
	/// </summary>
	public void SetListItem(CItemBase kItem, CItemBase kSkin, int iListType, int iSelectedSlotIdx)
	{
		ListType = iListType;
		Index = kItem.Index;
		SkinIndex = (kSkin != null) ? kSkin.Index : 0;
		SelectedSlotIdx = iSelectedSlotIdx;

		if (NameLabel)
		{
			NameLabel.text = StringDictionary.GetString(kItem.NameID);
		}
		SetFighterSprite((kSkin != null) ? kSkin.Sresource : kItem.Sresource);
		SetSlotName(iSelectedSlotIdx);
		EnableHighLight(false);
	}

	/// <summary>
	/// A skin of fighter iFighterIndex (iSkinIndex 0: the fighter's own look).
	/// </summary>
	public void SetSkinListItem(int iFighterIndex, int iSkinIndex, CItemBase kData, int iListType, int iSelectedSlotIdx)
	{
		ListType = iListType;
		Index = iFighterIndex;
		SkinIndex = iSkinIndex;
		SelectedSlotIdx = iSelectedSlotIdx;

		if (NameLabel)
		{
			NameLabel.text = StringDictionary.GetString(kData.NameID);
		}
		SetFighterSprite(kData.Sresource);
		SetSlotName(-1);
	}

	public string GetFighterSprite()
	{
		return m_strFighterSprite;
	}

	public void SetFighterSprite(string strSpriteName)
	{
		m_strFighterSprite = strSpriteName;
		if (FighterSprite)
		{
			FighterSprite.spriteName = strSpriteName;
		}
	}

	/// <summary>
	/// Shows the sortie slot (from 0) the fighter takes; -1 hides it.
	/// </summary>
	public void SetSlotName(int iSlotIdx)
	{
		if (SlotNameLabel == null)
		{
			return;
		}
		if (iSlotIdx < 0)
		{
			SlotNameLabel.gameObject.SetActive(false);
		}
		else
		{
			SlotNameLabel.gameObject.SetActive(true);
			SlotNameLabel.text = string.Format(StringDictionary.GetString("출격기{0}"), iSlotIdx + 1);
		}
	}

	public void EnableHighLight(bool bEnable)
	{
		if (HighLightObject)
		{
			HighLightObject.SetActive(bEnable);
		}
	}

	/// <summary>
	/// A fighter opens the slot choice; a skin goes on the chosen fighter.
	/// </summary>
	public void SelectItem()
	{
		FighterEquipmentUI equipmentUI = NGUITools.FindInParents<FighterEquipmentUI>(gameObject);
		if (equipmentUI == null)
		{
			equipmentUI = GameManager.Instance.MainUI.FighterEquipmentUI;
		}
		if (equipmentUI == null)
		{
			return;
		}
		EnableHighLight(true);
		if (ListType == 1)
		{
			equipmentUI.SelectSkin(this);
		}
		else
		{
			equipmentUI.ShowFighterSlotSelectionPopup(this);
		}
	}

	void OnClick()
	{
		SelectItem();
	}
}

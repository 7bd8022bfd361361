/*
 * Drives the shop's item detail panel. A focused item index selects a record whose image, name,
 * description and buy buttons are shown; the buttons depend on the record's buy type, any sale
 * price and the bundle count. While the panel is active (Show sets GameActivity, Hide clears it
 * and stops coroutines), SetDisplayWindowEnumerator refreshes each ShopItem slot and the
 * evade-level display once per frame. Update polls the bundle checkbox and consumes the
 * purchase-success flag set by SuccessBuyItem. The evade upgrade reuses the panel and is marked by
 * FocusEvade and a focus index of 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Nettention.Proud;

public class ShopItemInfoWindowUI : MonoBehaviour {

    /// <summary>
    /// Slot views are filled at ItemSlot - 1, so the list needs an entry for every slot number the
    /// shop table uses.
    /// </summary>
    public List<ShopItem> m_shopItem = new List<ShopItem>();

    /// <summary>
    /// One buy button variant: its root object, the clickable button and its sprite, the regular
    /// and current price labels, the sale and new marks, and the currency icon.
    /// </summary>
    [System.Serializable]
    public class ButtonObject
    {
        public enum MarkState
        {
            Event = 0,
            Sale = 1,
            New = 2,
            None = 3
        }
        public GameObject ButtonTypeObject;
        public UIButton Button;
        public UISprite ButtonSprite;
        public UILabel BeforeCostLabel;
        public UILabel CostLabel;
        public GameObject SaleMarkObj;
        public GameObject newMarkObj;
        public UISprite CoinSprite;

        /// <summary>
        /// isGold selects WWUtil.GetGold formatting, otherwise n0; the mark rules match ShopItem's,
        /// with a label scale of 23.
        /// </summary>
        public void SetCostLabel(int cost, MarkState state, bool isGold)
        {
            if (CostLabel)
            {
                if (isGold)
                {
                    CostLabel.text = WWUtil.GetGold(cost);
                }
                else
                {
                    CostLabel.text = string.Format("{0:n0}", cost);
                }
                
            }

            switch(state)
            {
                case MarkState.None:
                    {
                        if (SaleMarkObj)
                        {
                            SaleMarkObj.gameObject.SetActive(false);
                        }

                        if (newMarkObj)
                        {
                            newMarkObj.SetActive(false);
                        }
                    }
                    break;
                case MarkState.New:
                    {
                        if (SaleMarkObj)
                        {
                            SaleMarkObj.gameObject.SetActive(false);
                        }

                        if (newMarkObj)
                        {
                            newMarkObj.SetActive(true);
                            UILabel text = newMarkObj.GetComponentInChildren<UILabel>();
                            if (text)
                            {
                                text.effectStyle = UILabel.Effect.Outline;
                                text.effectDistance = new Vector2(2f, 2f);
                                text.transform.localScale = new Vector3(23, 23, 0f);
                            }
                        }
                    }
                    break;
                case MarkState.Sale:
                    {
                        if (SaleMarkObj)
                        {
                            SaleMarkObj.gameObject.SetActive(true);
                            UILabel text = SaleMarkObj.GetComponentInChildren<UILabel>();
                            if(text)
                            {
                                text.effectStyle = UILabel.Effect.Outline;
                                text.effectDistance = new Vector2(2f, 2f);
                                text.transform.localScale = new Vector3(23, 23, 0f);
                            }
                        }

                        if (newMarkObj)
                        {
                            newMarkObj.SetActive(false);
                        }
                    }
                    break;
                default:
                    {
                        if (SaleMarkObj)
                        {
                            SaleMarkObj.gameObject.SetActive(false);
                        }

                        if (newMarkObj)
                        {
                            newMarkObj.SetActive(false);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The flag here is isMedal, the inverse of SetCostLabel's isGold: true formats with n0 and
        /// selects the violet button and medal icon, while false uses GetGold and the gold sprites.
        /// </summary>
        public void SetSaleCost(int beforeCost, int afterCost, bool isMedal)
        {
            LogManager.ShowLogWarning("ButtonObject::SetSaleCost");
            if (BeforeCostLabel)
            {
                if (isMedal)
                {
                    BeforeCostLabel.text = string.Format("{0:n0}", beforeCost);
                }
                else
                {
                    BeforeCostLabel.text = WWUtil.GetGold(beforeCost);
                }
            }

            if (CostLabel)
            {
                if (isMedal)
                {
                    CostLabel.text = string.Format("{0:n0}", afterCost);
                }
                else
                {
                    CostLabel.text = WWUtil.GetGold(afterCost);
                }
                
            }

            if (ButtonSprite)
            {
                if (isMedal)
                {
                    ButtonSprite.spriteName = "hangar_btn_violet_n3";
                }
                else
                {
                    ButtonSprite.spriteName = "hangar_btn_n3";
                }
                
            }

            if (CoinSprite)
            {
                if(isMedal)
                {
                    CoinSprite.spriteName = "shop_icon_medal";
                }
                else
                {
                    CoinSprite.spriteName = "shop_icon_gold";
                }
                LogManager.ShowLogWarning(" CoinSprite.spriteName : " + CoinSprite.spriteName);
            }

        }

    }

    [System.Serializable]
    public class UserEvadeItem
    {
        public UILabel UserEvadeLevel;
        public UISprite UserEvadeBG;
        public UISprite UserEvadeImage;
    }


    public UISprite SelecteItemImage;
    public UILabel DescriptionLabel;
    public UILabel ImageName;

    private bool Bundle = true;//여러개 구매?
    public UICheckbox BundleCheckBox;
    public UIButton TutorialButton;

    /// <summary>
    /// Index shown in the panel; 0 stands for the evade upgrade after PushUpgradeEvadeButton, and
    /// SetWindow(0) reuses whatever is stored here.
    /// </summary>
    public int CurrFocusItemIndex;//현재 포커스되어 있는 아이템 
    private int CurrBuyItemIndex;//구매자동전환

    private int PassiveGoldItem;
    private int PassiveXpItem;

    /// <summary>
    /// Set by SuccessBuyItem and cleared by Update, which then runs OnSuccessBuyItem with
    /// SuccessBuyItemIndex.
    /// </summary>
    private bool bSuccessBuyItem = false;
    private int SuccessBuyItemIndex = 0;

    /// <summary>
    /// While this is true, each refresh frame re-runs PushUpgradeEvadeButton through
    /// RefreshEvadeItem; SetDisplayWindow clears it.
    /// </summary>
    private bool FocusEvade = false;//회피기동장치가 포커스 되어있나?

    public float ProgressRatio = 5f;
    public float ProgressTime = 1f;

    public UserEvadeItem m_UserEvadeItem = new UserEvadeItem();
    /// <summary>
    /// Loop condition of the refresh coroutine; only Show and Hide change it.
    /// </summary>
    private bool GameActivity = false;

    private int CurrButtonType;

    public GameObject ButtonSetObject;
    /// <summary>
    /// Indexed by ButtonType: 0 gold, 1 medal, 2 sale, and 3 for the evade upgrade, so the list
    /// needs at least four entries.
    /// </summary>
    public List<ButtonObject> ButtonSet = new List<ButtonObject>();
    public enum ButtonType
    {
        GoldBuy = 0,
        MedalBuy = 1,
        Sale = 2
    }



	// Use this for initialization
	void Start()
    {

    }
	
	// Update is called once per frame
	void Update()
    {
        // Handling the flag here means the toast and button update run in this component's Update,
        // not inside the caller of SuccessBuyItem.
        if (bSuccessBuyItem)
        {
            bSuccessBuyItem = false;
            OnSuccessBuyItem(SuccessBuyItemIndex);
        }

        CheckBundleCheckBox();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        GameActivity = true;
    }

    public void Hide()
    {
        StopAllCoroutines();
        GameActivity = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs every frame. The amount is written and the window rebuilt only when the checkbox
    /// disagrees with the stored amount, so a toggle costs one SetWindow. Checked gives 10 units
    /// and unchecked gives 1; items 4100000 and 4100100 are skipped, and BundleCheckBox must be
    /// assigned.
    /// </summary>
    public void CheckBundleCheckBox()
    {
        if (CurrFocusItemIndex != 4100000 && CurrFocusItemIndex != 4100100)
        {
            if (BundleCheckBox.isChecked)
            {
                if (GameManager.Instance.MainUI.ShopUI.BundleItemnAmount != 10)
                {
                    GameManager.Instance.MainUI.ShopUI.BundleItemnAmount = 10;
                    SetWindow(CurrFocusItemIndex);
                }
            }
            else
            {
                if (GameManager.Instance.MainUI.ShopUI.BundleItemnAmount != 1)
                {
                    GameManager.Instance.MainUI.ShopUI.BundleItemnAmount = 1;
                    SetWindow(CurrFocusItemIndex);
                }
            }
        }
    }

    /// <summary>
    /// 0 keeps the current focus: after focusing 4012300, SetWindow(0) redisplays 4012300.
    /// </summary>
    public void SetWindow(int CurrItemIndex = 0)
    {
        LogManager.ShowLog("ShopItemWindow :: SetWindow (" + CurrItemIndex + ")");
        int itemindex = 0;

        if (CurrItemIndex == 0)
        {
            itemindex = CurrFocusItemIndex;
        }
        else
        {
            itemindex = CurrItemIndex;
        }
        
        SetCurrentCurrItemIndex(itemindex);

        // Each call restarts the refresh coroutine. It only stops on Hide or when GameActivity
        // is false.
        StopCoroutine("SetDisplayWindowEnumerator");
        // StopCoroutine with a method name only stops coroutines that were started by name, which
        // is why both calls use the string.
        StartCoroutine("SetDisplayWindowEnumerator");
    }

    public void SetCurrentCurrItemIndex(int itemindex)
    {
        CurrFocusItemIndex = itemindex;
        SetDisplayWindow(CurrFocusItemIndex);
    }

    /// <summary>
    /// Exits at once if GameActivity is false, so SetWindow before Show draws the panel but starts
    /// no refresh loop; otherwise the loop repeats once per frame until Hide.
    /// </summary>
    IEnumerator SetDisplayWindowEnumerator()
    {
        LogManager.ShowLog("ShopItemWindow ::SetDisplayWindowEnumerator()");
        while (GameActivity)
        {
            foreach (CItemInnerShop shopitem in DataTable.Instance.m_mapItemInnerShop.Values)
            {
                //유니그다이디
                int nUniqueItemId = shopitem.Index;

                //로드에 이상이 있으면 스킵.
                if (nUniqueItemId == 4000100 || nUniqueItemId == 4100100 || nUniqueItemId == 4000600)
                    continue;

                //아이템 타입 숫자 계산
                int nItemType = shopitem.Index / 100000;

          

                // The type is the index divided by 100000, e.g. 4012300 / 100000 = 40; only types
                // 40 and 41 reach a slot, placed at ItemSlot - 1 because ItemSlot counts from 1.
                if (nItemType.Equals(40) || nItemType.Equals(41))
                    m_shopItem[shopitem.ItemSlot - 1].SetShopItem(shopitem);
            }

            // This also runs every frame, which re-applies the evade panel while FocusEvade is
            // set.
            RefreshEvadeItem();

            yield return null;
        }
    }

    /// <summary>
    /// For an index outside the inner shop table, only the evade background and FocusEvade change.
    /// The price comes from CheckSaleCost when its text parses as an int, otherwise from the buy
    /// type's regular price.
    /// </summary>
    public void SetDisplayWindow(int index)
    {
        // Stays a blank record when the item base table lacks the index.
        CItemBase _itemBase = new CItemBase();


        if (m_UserEvadeItem.UserEvadeBG)
            m_UserEvadeItem.UserEvadeBG.gameObject.SetActive(false);

        CurrFocusItemIndex = index;
        FocusEvade = false;


        if (DataTable.Instance.m_mapItemInnerShop.ContainsKey(index))
        {
            if (DataTable.Instance.m_mapItemBase.ContainsKey(CurrFocusItemIndex))
                _itemBase = DataTable.Instance.m_mapItemBase[CurrFocusItemIndex];

            if (PlayerInfomation.Instance.Inven.ContainsKey(CurrFocusItemIndex))
            {
                int Equipquantity = 0;

                Invenitem Equip = PlayerInfomation.Instance.Inven[CurrFocusItemIndex];
                Equipquantity = Equip.Amount;

                // Owned items with these two indexes hide the buy buttons.
                if (_itemBase.Index == 4100000 || _itemBase.Index == 4100100)
                {
                    ButtonSetObject.SetActive(false);
                }
            }

                if (CurrFocusItemIndex == 4100000 || CurrFocusItemIndex == 4100100)
                {
                    BundleCheckBox.gameObject.SetActive(false);
                }
                else
                {
                    BundleCheckBox.gameObject.SetActive(true);
                }
                SelecteItemImage.spriteName = DataTable.Instance.m_mapItemInnerShop[CurrFocusItemIndex].Sresource;
                string strTitle = StringDictionary.GetString(DataTable.Instance.m_mapItemBase[CurrFocusItemIndex].NameID);
                ImageName.text = strTitle;

            // Uses the localized text when the description is a dictionary key, otherwise the raw
            // value.
            if (StringDictionary.IsContain(DataTable.Instance.m_mapItemInnerShop[CurrFocusItemIndex].Description))
            {
                DescriptionLabel.text = StringDictionary.GetString(DataTable.Instance.m_mapItemInnerShop[CurrFocusItemIndex].Description);
            }
            else
            {
                DescriptionLabel.text = DataTable.Instance.m_mapItemInnerShop[CurrFocusItemIndex].Description.ToString();
            }


            int cost = 0;
            switch (_itemBase.BuyType)
            {
                case "G":
                    {
                        if (!int.TryParse(GameManager.Instance.CheckSaleCost(_itemBase.Index), out cost))
                        {
                            cost = _itemBase.GPrice;
                        }

                        SetButtonImage(_itemBase, (int)ButtonType.GoldBuy, cost, true);
                    }
                    break;
                case "M":
                    {
                        if (!int.TryParse(GameManager.Instance.CheckSaleCost(_itemBase.Index), out cost))
                        {
                            cost = _itemBase.MPrice;
                        }

                        SetButtonImage(_itemBase, (int)ButtonType.MedalBuy, cost, true);
                    }
                    break;
                case "GM":
                    {
                        // Same level rule as ShopItem: below LevelLimit the medal button and
                        // MPrice are used, otherwise the gold button and GPrice.
                        if(_itemBase.LevelLimit > PlayerInfomation.Instance.Level)
                        {
                            if (!int.TryParse(GameManager.Instance.CheckSaleCost(_itemBase.Index), out cost))
                            {
                                cost = _itemBase.MPrice;
                            }

                            SetButtonImage(_itemBase, (int)ButtonType.MedalBuy, cost, true);
                        }
                        else
                        {
                            if (!int.TryParse(GameManager.Instance.CheckSaleCost(_itemBase.Index), out cost))
                            {
                                cost = _itemBase.GPrice;
                            }

                            SetButtonImage(_itemBase, (int)ButtonType.GoldBuy, cost, true);
                        }
                    }
                    break;
                default:
                    {
                        // A buy type that matches no case passes a null record, which makes
                        // SetButtonImage hide the whole button set.
                        SetButtonImage(null, (int)ButtonType.GoldBuy, 0, true);
                    }
                    break;
            }
        }
    }


    /// <summary>
    /// Needs the equipped pilot in the inventory and its EvadeLevel in the evasion table; otherwise
    /// it returns with nothing changed.
    /// </summary>
    public void PushUpgradeEvadeButton()
    {
        Invenitem inven = new Invenitem();

        if (PlayerInfomation.Instance.Inven.ContainsKey(PlayerInfomation.Instance.EquipPilot))
        {
            inven = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipPilot];
        }
        else
        {
            return;
        }

        if (!DataTable.Instance.m_Evasion.ContainsKey(inven.EvadeLevel)) return;

        FocusEvade = true;
        CurrFocusItemIndex = 0;
        EVASION Evasion = new EVASION();
        Evasion = DataTable.Instance.m_Evasion[inven.EvadeLevel];

        if (m_UserEvadeItem.UserEvadeBG)
            m_UserEvadeItem.UserEvadeBG.gameObject.SetActive(true);

        if (BundleCheckBox)
            BundleCheckBox.gameObject.SetActive(false);

        if (m_UserEvadeItem.UserEvadeImage)
        {
            string str = m_UserEvadeItem.UserEvadeImage.spriteName;
            SelecteItemImage.spriteName = str;
        }
        if (m_UserEvadeItem.UserEvadeImage)
        {
            string strTitle = StringDictionary.GetString(Evasion.NameID);
            ImageName.text = strTitle;
        }

        if (StringDictionary.IsContain(Evasion.Description))
        {
            // Below level 21, the description shows the current and next level's DodgePct and the
            // button costs the next level's DgPctUpGold; from level 21 on, the fully-upgraded text
            // is shown and the button is hidden.
            if (inven.EvadeLevel < 21)
            {
                EVASION Evasion2 = new EVASION();
                Evasion2 = DataTable.Instance.m_Evasion[inven.EvadeLevel + 1];
                DescriptionLabel.text = string.Format(StringDictionary.GetString(Evasion.Description), Evasion.DodgePct, Evasion2.DodgePct);
                int gold = Evasion2.DgPctUpGold;
                
                if (ButtonSetObject)
                {
                    ButtonSetObject.SetActive(true);
                }

                SetEvadeButtonImage(Evasion, gold, true);
            }
            else
            {
                DescriptionLabel.text = StringDictionary.GetString("회피아이템을모두강화하셨습니다");
                SetEvadeButtonImage(Evasion, 0, false);
            }
        }
        else
        {
            // Without a localized description, the buttons are left as they were.
            DescriptionLabel.text = StringDictionary.GetString("회피아이템강화");
        }

    }

    /// <summary>
    /// Hands the upgrade request to the main shop UI.
    /// </summary>
    private void UpgradeEvade()
    {
        GameManager.Instance.MainUI.ShopUI.OnUpgradeEvade();
    }

    /// <summary>
    /// Writes the equipped pilot's evade level into the level label each refresh; with the pilot
    /// missing from the inventory, the label shows the level of a freshly created Invenitem.
    /// </summary>
    public void RefreshEvadeItem()
    {
        int DodgePct = 0;
        Invenitem inven = new Invenitem();
        if(PlayerInfomation.Instance.Inven.ContainsKey(PlayerInfomation.Instance.EquipPilot))
        {
            inven = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipPilot];

            if (DataTable.Instance.m_Evasion.ContainsKey(inven.EvadeLevel))
            {
                DodgePct = DataTable.Instance.m_Evasion[inven.EvadeLevel].DodgePct;
            }
            else //10%는 한단계 이상 못 올리고 버그신고 하는 애들 대비용 
            {
                LogManager.ShowLog("(DataTable.Instance.m_Evasion.ContainsKey(" + inven.EvadeLevel + ")==false");
                DodgePct = 10;
            }
        }
        else
        {
            LogManager.ShowLog("PlayerInfomation.Instance.Inven.ContainsKey(" + PlayerInfomation.Instance.EquipPilot + ")==false");
            DodgePct = 10;
        }
        LogManager.ShowLog(PlayerInfomation.Instance.EquipPilot + "_EvadeLevel=" + inven.EvadeLevel);
        m_UserEvadeItem.UserEvadeLevel.text = "LV." + inven.EvadeLevel;

        if (FocusEvade)
        {
            PushUpgradeEvadeButton();
        }

    }

    /// <summary>
    /// Only records the index and raises the flag; the work happens in the next Update.
    /// </summary>
    public void SuccessBuyItem(int _CurrBuyItemIndex)
    {
        SuccessBuyItemIndex = _CurrBuyItemIndex;
        bSuccessBuyItem = true;
    }

    /// <summary>
    /// Shows the purchase toast, then, for item 4100000, hides the buy buttons once that item is in
    /// the inventory.
    /// </summary>
    private void OnSuccessBuyItem(int _CurrBuyItemIndex)
    {
        GameManager.Instance.MainUI.StartToastUI(StringDictionary.GetString(2905));
        bool result = true;

        if ((CurrFocusItemIndex == 4100000) )
        {
            if (PlayerInfomation.Instance.Inven.ContainsKey(4100000))
            {
                result = false;
            }

            ButtonSetObject.SetActive(result);
        }
    }

    /// <summary>
    /// Buys the focused item; ShopUI.BuyItem carries out the purchase.
    /// </summary>
    public void BuyItem()   //무기구입버튼을눌렀을때
    {
        CurrBuyItemIndex = CurrFocusItemIndex;

        GameManager.Instance.MainUI.ShopUI.BuyItem(CurrBuyItemIndex);
    }

    /// <summary>
    /// The loop hides every entry but the last, e.g. entries 0 to 2 of four; then index 3 is shown
    /// according to IsShow, with a gold-formatted cost and no mark.
    /// </summary>
    private void SetEvadeButtonImage(EVASION m_EVASION, int Cost, bool IsShow = true)
    {
        for (int i = 0; i < ButtonSet.Count - 1; i++)
        {
            ButtonSet[i].ButtonTypeObject.SetActive(false);
        }

        ButtonSet[3].ButtonTypeObject.SetActive(IsShow);
        ButtonSet[3].SetCostLabel(Cost, ButtonObject.MarkState.None, true);
    }
    /// <summary>
    /// 버튼 이미지랑 가격을 세팅한다.
    /// </summary>
    /// <param name="pitembase"> 아이템 베이스</param>
    /// <param name="buttontype"> 구입 방법 타입</param>
    /// <param name="cost"> 비용</param>
    private void SetButtonImage(CItemBase pitembase, int buttontype, int cost, bool enable = true)
    {
        // Index 3, the evade button, is hidden first so it never shows alongside an item button.
        LogManager.ShowLog("HangarWindow::SetButtonImage(" + buttontype + ")");

        ButtonSet[3].ButtonTypeObject.SetActive(false);

        int salecost = 0;

        CurrButtonType = buttontype;

        if (pitembase == null)
        {
            ButtonSetObject.gameObject.SetActive(false);
            return;
        }

        // CheckSaleCost is asked again here; its parsed value takes priority over the cost
        // argument, and a final price of 0 hides the whole set.
        if (!int.TryParse(GameManager.Instance.CheckSaleCost(pitembase.Index), out salecost))
        {
            salecost = cost;
        }

        if (salecost == 0)
        {
            ButtonSetObject.gameObject.SetActive(false);
        }
        else
        {
            ButtonSetObject.gameObject.SetActive(true);
        }

        // Bundle multiplier, 1 or 10 from the checkbox, except for items 4100000 and 4100100,
        // which always price one unit.
        int itemnum = 1;

        if (CurrFocusItemIndex != 4100000 && CurrFocusItemIndex != 4100100)
        {
            itemnum = GameManager.Instance.MainUI.ShopUI.BundleItemnAmount;//구입 계산자로 통일
        }


        // With four entries this visits only 0 (gold) and 1 (medal); the sale button at 2 is
        // toggled by index.
        for (int i = 0; i < ButtonSet.Count - 2; ++i)
        {
            if (i == buttontype)
            {
                
                // Same mark priority as ShopItem: Sale beats New.
                ButtonObject.MarkState state = ButtonObject.MarkState.None;
                if (DataTable.Instance.m_SaleData.ContainsKey(pitembase.Index))
                {
                    if(ButtonObject.MarkState.Sale < state)
                    {
                        state = ButtonObject.MarkState.Sale;
                    }
                }

                if (pitembase.ProductType == 1)
                {
                    if (ButtonObject.MarkState.New < state)
                    {
                        state = ButtonObject.MarkState.New;
                    }
                }
                LogManager.ShowLogWarning("Button markstate :" + state);
                if (state == ButtonObject.MarkState.Sale)
                {
                    int nPrice = 0;
                    bool isMedal = false;;
                    switch(buttontype)
                    {
                        case (int)ButtonType.GoldBuy: nPrice = pitembase.GPrice; break;
                        case (int)ButtonType.MedalBuy: nPrice = pitembase.MPrice; isMedal = true;  break;
                    }

                    ButtonSet[(int)ButtonType.Sale].ButtonTypeObject.SetActive(true);
                    ButtonSet[i].ButtonTypeObject.SetActive(false);


                    // Both prices are multiplied by the bundle count: GPrice 500 on sale for 400
                    // with 10 bundled shows 5000 as the regular and 4000 as the current price.
                    ButtonSet[(int)ButtonType.Sale].SetSaleCost(nPrice * itemnum, salecost * itemnum, isMedal);

                    // enable turns the button's collider on or off and tints it white or grey;
                    // every call shown here passes true.
                    if (enable)
                    {
                        ButtonSet[(int)ButtonType.Sale].Button.collider.enabled = true;
                        ButtonSet[(int)ButtonType.Sale].ButtonSprite.color = Color.white;
                    }
                    else
                    {
                        ButtonSet[(int)ButtonType.Sale].Button.collider.enabled = false;
                        ButtonSet[(int)ButtonType.Sale].ButtonSprite.color = Color.gray;
                    }

                }
                else
                {
                    ButtonSet[(int)ButtonType.Sale].ButtonTypeObject.SetActive(false);
                    bool active = true;
                    // Item 4100000 hides its buy button once owned, matching OnSuccessBuyItem.
                    if (CurrFocusItemIndex == 4100000)
                    {
                        if (PlayerInfomation.Instance.Inven.ContainsKey(4100000))
                        {
                            active = false;
                        }
                        ButtonSet[i].ButtonTypeObject.SetActive(active);
                    }
                    else
                    {
                        ButtonSet[i].ButtonTypeObject.SetActive(true);
                    }


                    // The cost label uses gold formatting only for the gold button.
                    ButtonSet[i].SetCostLabel(salecost * itemnum, state, ((int)ButtonType.GoldBuy == i));

                    if (enable)
                    {
                        ButtonSet[i].Button.collider.enabled = true;
                        ButtonSet[i].ButtonSprite.color = Color.white;
                    }
                    else
                    {
                        ButtonSet[i].Button.collider.enabled = false;
                        ButtonSet[i].ButtonSprite.color = Color.gray;
                    }
                }
            }
            else
            {
                ButtonSet[i].ButtonTypeObject.SetActive(false);
            }

        }
    }

}

/*
 * Shows a shop popup for one of three catalogs (fuel, gold or medals), chosen by the public State
 * value. Purchases go either to in-game currency through ServerManager or to store billing through
 * BillingServiceManager. Awake registers the instance as a static singleton that survives scene
 * loads. Show gathers store product codes once per instance through
 * InitializeCacheItemInfoFromDataTable, and TurnOnPurchasePopupUIPanel fills up to five
 * PurchasePopupUIItem slots through SetPopupImage. A slot's buy button calls BuyItemWithMassage,
 * which checks the catalog and caps, stores ItemIndex and raises a confirmation; BuyItem and OnBuy
 * then read that stored ItemIndex.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 162
public class PurchasePopupUI : MonoBehaviour
{
    /// <summary>
    /// ProductIDList has six slots: indices 0 to 4 hold medal packages and index 5 holds the
    /// beginner offer.
    /// </summary>
    private const int CASH_ITEM_COUNT = 6;

    /// <summary>
    /// Set in Awake, so the last instance to wake replaces any earlier one.
    /// </summary>
    private static PurchasePopupUI StaticInstance = null;
    public static PurchasePopupUI Instance
    {
        get { return StaticInstance; }
    }

    /// <summary>
    /// Changing the flag to a different value resets SendPurchaseDelayTime to 3 seconds; setting
    /// the same value leaves the timer as it is.
    /// </summary>
    public bool IsNeedToSendPurchase
    {
        get { return IsNeedToSendPurchase_; }
        set
        {
            if (IsNeedToSendPurchase_ != value)
            {
                SendPurchaseDelayTime = 3.0f;
            }
            IsNeedToSendPurchase_ = value;
        }
    }

    public UIButton CouponButton;
    public UILabel strPopupTItle;

    public GameObject PurchasePopupUIPanel;

    public List<PurchasePopupUIItem> m_PurchasePopupUIItem = new List<PurchasePopupUIItem>();

    public int State;
    /// <summary>
    /// The item key chosen in BuyItemWithMassage, later read by BuyItem and OnBuy.
    /// </summary>
    private int ItemIndex;
    public bool GameObjectActivity;

    /// <summary>
    /// Makes Show run the product-code setup only on its first call.
    /// </summary>
    private bool bInit;
    /// <summary>
    /// The purchase group the slots were filled from. BuyItemWithMassage compares it with the
    /// current service flag to detect a catalog that changed after the popup opened.
    /// </summary>
    private int CurrServiceGroup;

    private bool IsBuyingMedalProcessing;

    private bool IsNeedToSendPurchase_;
    private float SendPurchaseDelayTime;

    public class PurchaseInfo
    {
        public string OrderID = string.Empty;
        public int ProductID;
        public string OriginalData = string.Empty;
        public string Price = string.Empty;
        public string CurrencyCode = string.Empty;
        public long PurchaseTime;
    }

    private string[] ProductIDList = new string[CASH_ITEM_COUNT];
    private string PurchaseInfoFilePath = string.Empty;

    private void Awake()
    {
        StaticInstance = this;
        // DontDestroyOnLoad keeps the popup, and with it the static instance, alive across scene
        // changes.
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Sorts the current medal group's list by Index and copies the first five AOSProductCode
    /// values, plus the beginner offer's code, before handing the array to billing. List.Sort works
    /// in place, so the list object held by the data table is reordered too.
    /// </summary>
    public void InitializeCacheItemInfoFromDataTable()
    {
        var medalInnerShopList = new List<CItemOutterShop>();
        medalInnerShopList = DataTable.Instance.m_mapPurchaseShop[(int)ShopItemIndex.MEDAL_OUTTER_ITEMLIST][DataTable.Instance.m_Surviceflag.nMedalPurchaseGroup].PurchaseOutterItemList;
        medalInnerShopList.Sort(
            (CItemOutterShop p1, CItemOutterShop p2) =>
            {
                return p1.Index.CompareTo(p2.Index);
            });


        // Reads up to five medal packages; slots without a package stay null.
        for (int i = 0; i < 5 && i < medalInnerShopList.Count; i++)
        {
            CItemBase mItemBase = new CItemBase();
            mItemBase = medalInnerShopList[i];

            ProductIDList[i] = mItemBase.AOSProductCode;
        }
        // Slot 5 is filled only when the beginner offer's Index is nonzero; otherwise it stays
        // null.
        if (DataTable.Instance.m_Beginneroffer.Index != 0)
        {
            ProductIDList[5] = DataTable.Instance.m_Beginneroffer.AOSProductCode;
        }

        if (null != BillingServiceManager.Instance)
        {
            BillingServiceManager.Instance.DisplayItem(ProductIDList);
        }
    }

    /// <summary>
    /// Presses the first slot's buy button, so slot 0 must already hold an item.
    /// </summary>
    public void TutorialBuy()
    {
        m_PurchasePopupUIItem[0].PushBuyButton();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Each branch checks that the service flag's group exists for State and has items, and hides
    /// the popup otherwise. It then sorts by Index and fills at most five slots in order. Slots
    /// past the list count are not touched and keep whatever they showed before.
    /// </summary>
    public void SetPopupImage()
    {
        if (CouponButton)
        {
            CouponButton.gameObject.SetActive(false);
        }

        if (State == (int)ShopItemIndex.FUEL_INNER_ITEMLIST)
        {
            if (strPopupTItle)
            {
                strPopupTItle.text = StringDictionary.GetString("연료구매");
            }

            var fuelInnerShopList = new List<CItemInnerShop>();
            // The group id comes from the service flags; CurrServiceGroup records it so a later
            // change can be detected.
            if (!DataTable.Instance.m_mapPurchaseShop[State].ContainsKey(DataTable.Instance.m_Surviceflag.nFuelPurchaseGroup))
            {
                Hide();
                return;
            }
            CurrServiceGroup = DataTable.Instance.m_Surviceflag.nFuelPurchaseGroup;
            fuelInnerShopList = DataTable.Instance.m_mapPurchaseShop[State][DataTable.Instance.m_Surviceflag.nFuelPurchaseGroup].PurchaseInnerItemList;
            LogManager.ShowLogWarning("m_fuelInnerShopList.Count : " + fuelInnerShopList.Count);

            if (fuelInnerShopList.Count == 0)
            {
                Hide();
                return;
            }

            fuelInnerShopList.Sort(
                delegate (CItemInnerShop p1, CItemInnerShop p2)
            {
                return p1.Index.CompareTo(p2.Index);
            });

            for (int i = 0; i < fuelInnerShopList.Count; i++)
            {
                // The break after index 4 limits the fill to five slots, so seven items fill slots
                // 0 to 4.
                if (i > 4) break;
                CItemBase mItemBase = new CItemBase();
                mItemBase = fuelInnerShopList[i];

                m_PurchasePopupUIItem[i].SetPurchasePopupUIItem(mItemBase);
            }
        }
        else if (State == (int)ShopItemIndex.GOLD_INNER_ITEMLIST)
        {
            if (strPopupTItle)
            {
                strPopupTItle.text = StringDictionary.GetString("골드구매");
            }

            var fuelInnerShopList = new List<CItemInnerShop>();
            if (!DataTable.Instance.m_mapPurchaseShop[State].ContainsKey(DataTable.Instance.m_Surviceflag.nGoldPurchaseGroup))
            {
                Hide();
                return;
            }
            CurrServiceGroup = DataTable.Instance.m_Surviceflag.nGoldPurchaseGroup;
            fuelInnerShopList = DataTable.Instance.m_mapPurchaseShop[(int)ShopItemIndex.GOLD_INNER_ITEMLIST][DataTable.Instance.m_Surviceflag.nGoldPurchaseGroup].PurchaseInnerItemList;
            LogManager.ShowLogWarning("m_fuelInnerShopList.Count : " + fuelInnerShopList.Count);

            if (fuelInnerShopList.Count == 0)
            {
                Hide();
                return;
            }

            fuelInnerShopList.Sort(
                delegate (CItemInnerShop p1, CItemInnerShop p2)
            {
                return p1.Index.CompareTo(p2.Index);
            });

            for (int i = 0; i < fuelInnerShopList.Count; i++)
            {
                if (i > 4) break;
                CItemBase mItemBase = new CItemBase();
                mItemBase = fuelInnerShopList[i];

                m_PurchasePopupUIItem[i].SetPurchasePopupUIItem(mItemBase);
            }
        }
        else if (State == (int)ShopItemIndex.MEDAL_OUTTER_ITEMLIST)
        {
            if (strPopupTItle)
            {
                strPopupTItle.text = StringDictionary.GetString("훈장구매");
            }

            var medalInnerShopList = new List<CItemOutterShop>();
            if (!DataTable.Instance.m_mapPurchaseShop[State].ContainsKey(DataTable.Instance.m_Surviceflag.nMedalPurchaseGroup))
            {
                Hide();
                return;
            }
            CurrServiceGroup = DataTable.Instance.m_Surviceflag.nMedalPurchaseGroup;
            medalInnerShopList = DataTable.Instance.m_mapPurchaseShop[(int)ShopItemIndex.MEDAL_OUTTER_ITEMLIST][DataTable.Instance.m_Surviceflag.nMedalPurchaseGroup].PurchaseOutterItemList;

            if (medalInnerShopList.Count == 0)
            {
                Hide();
                return;
            }

            LogManager.ShowLogWarning("m_fuelInnerShopList.Count : " + medalInnerShopList.Count);

            medalInnerShopList.Sort(
                delegate (CItemOutterShop p1, CItemOutterShop p2)
            {
                return p1.Index.CompareTo(p2.Index);
            });

            // Medal prices come from the store. If billing knows fewer products than the list
            // holds, the popup is hidden rather than filled.
            if (BillingServiceManager.Instance.Products.Count < medalInnerShopList.Count)
            {
                Hide();
                return;
            }

            for (int i = 0; i < medalInnerShopList.Count; i++)
            {
                if (i > 4) break;
                CItemBase mItemBase = new CItemBase();
                mItemBase = medalInnerShopList[i];

                m_PurchasePopupUIItem[i].SetPurchasePopupUIItem(mItemBase);

                string strCost = string.Empty;
                string strTemp = string.Empty;
                strTemp = mItemBase.AOSProductCode;
                LogManager.ShowLog("m_PurchasePopupUIItem[" + i + "].productcode = " + strTemp);

                // The cost text is the currency symbol followed by the price, each added only when
                // it is not null. A code missing from Products leaves an empty string, which
                // overwrites the label SetPurchasePopupUIItem set.
                if (BillingServiceManager.Instance.Products.ContainsKey(strTemp))
                {
                    IAPProduct product = BillingServiceManager.Instance.Products[strTemp];
                    if (product.currencySymbol != null)
                        strCost += product.currencySymbol;
                    if (product.price != null)
                        strCost += product.price;
                }

                m_PurchasePopupUIItem[i].SetCost(strCost);
                LogManager.ShowLog("m_PurchasePopupUIItem[" + i + "].Cost = " + strCost);
            }
        }
    }

    /// <summary>
    /// Opens the root object but keeps the item panel off until TurnOnPurchasePopupUIPanel. It also
    /// blocks global messages; Close and Hide lift the block unless InvitationUI is the current
    /// screen.
    /// </summary>
    public void Show()
    {
        IsBuyingMedalProcessing = false;
        if (!bInit)
        {
            bInit = true;
            LogManager.ShowLog("PopupStart()");
            InitializeCacheItemInfoFromDataTable();
        }

        GameObjectActivity = true;
        gameObject.SetActive(true);
        PurchasePopupUIPanel.gameObject.SetActive(false);
        GameManager.Instance.GlobalMsgMgr.SetPossibleFlag(false);

    }

    /// <summary>
    /// Refills the slots on every call, so a changed service group or table is picked up when the
    /// panel is reopened.
    /// </summary>
    public void TurnOnPurchasePopupUIPanel()
    {
        GameObjectActivity = true;
        gameObject.SetActive(true);
        PurchasePopupUIPanel.gameObject.SetActive(true);
        SetPopupImage();

        BackButtonManager.Register(UIDepth.ITEM_SHOP, this);
    }

    /// <summary>
    /// Differs from Hide only in not calling BackButtonManager.OnHide. Neither one deactivates the
    /// root object, only the panel.
    /// </summary>
    public void Close()
    {
        if (PurchasePopupUIPanel != null)
        {
            PurchasePopupUIPanel.gameObject.SetActive(false);
        }

        // message module possible condition
        if (GameManager.Instance.MainUI.CurrentActiveUI != "InvitationUI")
        {
            GameManager.Instance.GlobalMsgMgr.SetPossibleFlag(true);
        }
    }

    public void Hide()
    {
        BackButtonManager.OnHide();

        if (PurchasePopupUIPanel != null)
        {
            PurchasePopupUIPanel.gameObject.SetActive(false);
        }

        // message module possible condition
        if (GameManager.Instance.MainUI.CurrentActiveUI != "InvitationUI")
        {
            GameManager.Instance.GlobalMsgMgr.SetPossibleFlag(true);
        }
    }

    /// <summary>
    /// The price type picks the path. A nonzero GPrice pays in gold; otherwise a nonzero MPrice
    /// pays in medals; otherwise the item goes to store billing. Any item key missing from
    /// m_mapItemBase, or a level below LevelLimit, stops the purchase first.
    /// </summary>
    public void BuyItem()
    {
        // 구매전 로그 출력
        SocialManager.Instance.PlatformLog("== buymedal == 3. BuyItem()  itemidx:" + ItemIndex.ToString());

        CItemBase mItemBase = new CItemBase();
        if (DataTable.Instance.m_mapItemBase.ContainsKey(ItemIndex))
        {
            mItemBase = DataTable.Instance.m_mapItemBase[ItemIndex];
        }
        else
        {
            // 상점오류 로그 출력
            SocialManager.Instance.PlatformLog("== buymedal == 4. BuyItem()  item not found");

            LogManager.ShowLogError("BuyItem Error");
            return;
        }

        if (PlayerInfomation.Instance.Level < mItemBase.LevelLimit)
        {
            // 평판이 부족합니다.
            GameManager.Instance.MainUI.StartSmallopupUI("", StringDictionary.GetString(13036), false , null, null, string.Empty);

            // 장비구매 - 평판부족 로그 출력
            SocialManager.Instance.PlatformLog("== buymedal == 5. BuyItem()  not enough level");
            return;
        }

        CrittercismInit.SetLeaveBreadcrumb("Pruchase Item OnBuy _ " + ItemIndex.ToString());

        if (mItemBase.GPrice != 0)
        {
            int iItemCost;

            // A sale price replaces the list price when it parses as an integer. If CheckSaleCost
            // returns "800" for an item with GPrice 1000, the balance check needs 800 gold; a
            // non-numeric result falls back to 1000.
            if( !int.TryParse( GameManager.Instance.CheckSaleCost( mItemBase.Index ), out iItemCost ) )
            {
                iItemCost = mItemBase.GPrice;
            }

            if (PlayerInfomation.Instance.Money < iItemCost)
            {
                GameManager.Instance.MainUI.StartSmallopupUI("Low_Gold", string.Format(StringDictionary.GetString(2909)), true, null, null, string.Empty);
                return;
            }

            OnBuy(false);
        }
        else if (mItemBase.MPrice != 0)
        {
            int iItemCost;

            if( !int.TryParse( GameManager.Instance.CheckSaleCost( mItemBase.Index ), out iItemCost ) )
            {
                iItemCost = mItemBase.MPrice;
            }

            if (PlayerInfomation.Instance.Medal < iItemCost)
            {
                GameManager.Instance.MainUI.StartSmallopupUI("Low_Medal", string.Format(StringDictionary.GetString(2908)), true, null, null, string.Empty);
                return;
            }

            OnBuy(true);
        }
        else
        {
            // When no BillingServiceManager exists, nothing happens and no message is shown.
            if (null != BillingServiceManager.Instance)
            {
                // 현금구매시도 로그 출력
                SocialManager.Instance.PlatformLog("== buymedal == 6. BuyItem()  go billing");
                BillingServiceManager.Instance.BuyItem(mItemBase.Index, false, -1);
            }
        }
    }

    /// <summary>
    /// Refreshes the service flags, then checks by State. For fuel and gold, a changed purchase
    /// group shows a notice and refills the slots instead of buying. Fuel stops when Life plus the
    /// amount would pass 999, gold when Money plus the amount would pass 9999999, and medals while
    /// a store purchase is running. An item that passes is stored in ItemIndex, and a confirmation
    /// with the "PurchasePopupItem" key is shown in the battle popup when BattleUI exists, or in
    /// MainUI otherwise.
    /// </summary>
    public void BuyItemWithMassage(int index, int namount)
    {
        ServerManager.Instance.CheckServiceFlag();

        if (State == (int)ShopItemIndex.FUEL_INNER_ITEMLIST)
        {
            if (CurrServiceGroup != DataTable.Instance.m_Surviceflag.nFuelPurchaseGroup)
            {
                GameManager.Instance.MainUI.StartSmallopupUI("", StringDictionary.GetString("상품정보가갱신되었습니다"), false, null, null, string.Empty);
                SetPopupImage();
                return;
            }
            // With Life 990 and a pack of 10, the total is 1000, which is over 999, so the
            // purchase is refused; a total of exactly 999 is allowed.
            if (PlayerInfomation.Instance.Life + namount > 999)
            {
                GameManager.Instance.MainUI.StartSmallopupUI("", StringDictionary.GetString("최대보유량보다많습니다"), false, null, null, string.Empty);
                return;
            }
        }
        else if (State == (int)ShopItemIndex.MEDAL_OUTTER_ITEMLIST)
        {
            if (null != BillingServiceManager.Instance)
            {
                // 세부구매 진입 로그 출력
                SocialManager.Instance.PlatformLog("== buymedal == 1. BuyItemWithMassage()");

                if (BillingServiceManager.Instance.IsPurchasing())
                {
                    // 세부구매 구매중불가능 로그 출력
                    SocialManager.Instance.PlatformLog("== buymedal == 2. BuyItemWithMassage()  is not purchasing");
                    return;
                }
            }
        }
        else if (State == (int)ShopItemIndex.GOLD_INNER_ITEMLIST)
        {
            if (CurrServiceGroup != DataTable.Instance.m_Surviceflag.nGoldPurchaseGroup)
            {
                GameManager.Instance.MainUI.StartSmallopupUI("", StringDictionary.GetString("상품정보가갱신되었습니다"), false, null, null, string.Empty);
                SetPopupImage();
                return;
            }
            if (PlayerInfomation.Instance.Money + namount > 9999999)
            {
                GameManager.Instance.MainUI.StartSmallopupUI("", StringDictionary.GetString("골드최대보유수에도달하여더이상구입할수없습니다"), false, null, null, string.Empty);
                return;
            }
        }

        // ItemIndex is set only after every check passes, so a refused attempt leaves the previous
        // value in place.
        ItemIndex = index;
        string tempString = StringDictionary.GetString(DataTable.Instance.m_mapItemBase[ItemIndex].NameID);

        if (GameManager.Instance.BattleUI)
        {
            GameManager.Instance.BattleUI.BattlePopupUI.SetSmallSizePopup("PurchasePopupItem",
                string.Format(StringDictionary.GetString(2912), tempString), true);
        }
        else
        {
            GameManager.Instance.MainUI.StartSmallopupUI("PurchasePopupItem",
                    string.Format(StringDictionary.GetString(2912), tempString), true, null, null, string.Empty);
        }
    }

    /// <summary>
    /// Sends a one-unit purchase to the server as strings: type "G" or "M", the item key, amount
    /// "1" and the item's GPrice or MPrice from the table, under the COIN category. An item key
    /// missing from the table logs an error and sends nothing.
    /// </summary>
    public void OnBuy(bool isMedalBuy)
    {
        CItemBase mItemBase = new CItemBase();
        if (DataTable.Instance.m_mapItemBase.ContainsKey(ItemIndex))
        {
            mItemBase = DataTable.Instance.m_mapItemBase[ItemIndex];
        }
        else
        {
            LogManager.ShowLogError("BuyItem Error");
            return;
        }

        string instype = "G";
        string insindex = mItemBase.Index.ToString();
        string insamount = "1";
        string inscost;

        if (isMedalBuy)
        {
            instype = "M";
            inscost = mItemBase.MPrice.ToString();
        }
        else
        {
            inscost = mItemBase.GPrice.ToString();
        }

        ServerManager.Instance.BuyItem(instype, insindex, insamount, inscost, (int)BillingServiceManager.PurchaseCategory.COIN);
    }

}

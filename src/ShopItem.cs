/*
 * Displays one shop or equipment slot. SetShopItem fills the slot from a CItemBase record plus the
 * player's inventory, equip slots and the data tables, and sets price, owned quantity, remaining
 * time, focus, equipped, sale/new and contribution-lock visuals. OnClick routes a click to
 * whichever parent window reference is set, checked in the order item shop, missile shop,
 * contribution shop, and otherwise to the matching screen's equip popup. GetExpireTime turns an
 * expiry into a minutes:seconds string, and SetLock/SetUnLock grey out or restore the slot; the
 * lock step runs last in SetShopItem, so its label visibility is what remains.
 */
using UnityEngine;
using Nettention.Proud;

public class ShopItem : MonoBehaviour
{
    /// <summary>
    /// Lower values win when marks compete: SetShopItem starts at None and only replaces the state
    /// with a smaller one, so Sale (1) beats New (2), and Event is never chosen there.
    /// </summary>
    public enum MarkState
    {
        Event = 0,
        Sale = 1,
        New = 2,
        None = 3
    }
    /// <summary>
    /// Key of the shown record, copied from shopItem.Index; it is sent to the parent window on
    /// click and used for the random-box and contribution table lookups.
    /// </summary>
    public int Index;
    public string Item_Name;
    public string Item_Description;
    public UISprite Item_Sprite;

    /// <summary>
    /// Price picked by BuyType in SetShopItem; a BuyType outside G, M and GM leaves the previous
    /// value in place.
    /// </summary>
    public int    Cost;
    /// <summary>
    /// Owned amount from the player's inventory, or 0 when the item is not in it.
    /// </summary>
    public int     Quantity;
    public UILabel QuantityLabel;

    public UILabel ExpireTimeLabel;

    public UISprite ItemBackGround;

    public GameObject EmptyItemBackBoard;
    public GameObject ItemObject;

    public UISprite EquippedItemSpriteMark;
    public UISprite focusItemSpriteMark;

    public GameObject SaleMarkObj;
    public GameObject NewMarkObj;

    public GameObject LockObject;
    public UILabel LockDesc;

    /// <summary>
    /// Only the first non-null of these three parent references is used, both by OnClick and by the
    /// focus mark in SetShopItem.
    /// </summary>
    public ShopItemInfoWindowUI ParentShopWindow;
    public ShopMissileInfoWindowUI ParentShopMissileWindow;
    public ShopContributionInfoWindowUI ParentShopContributionWindow;

    void Start()
    {
    }

    void Update()
    {

    }

    public void OnClick()
    {
        LogManager.ShowLogWarning("OnClick(" + Index + ")");
        if(ParentShopWindow != null)
        {
            ParentShopWindow.SetDisplayWindow(Index);
        }
        else if(ParentShopMissileWindow != null)
        {
            ParentShopMissileWindow.SetWindow(Index);
        }
        else if(ParentShopContributionWindow != null)
        {
            ParentShopContributionWindow.SetWindow(Index);
        }
        else if(GameManager.Instance.MainUI.MatchingUI)
        {
            MatchingUI m_matchingUI = GameManager.Instance.MainUI.MatchingUI;
            EquipItemUI equipItem = m_matchingUI.EquipItemUIPopUP;
            if( m_matchingUI.GameObjectActivity)
                GameManager.Instance.MainUI.MatchingUI.EquipItemUIPopUP.OnEqipItem(Index);
        }
    }
    public void SetShopItem(CItemBase shopItem)
    {
        // A null record shows the empty placeholder instead of the item; both objects are toggled
        // only when EmptyItemBackBoard is assigned, and ItemObject must then be assigned too.
        if (shopItem == null)
        {
            if (EmptyItemBackBoard)
            {
                EmptyItemBackBoard.SetActive(true);
                ItemObject.SetActive(false);
            }
            return;
        }

        Index = shopItem.Index;

        string strTitle = StringDictionary.GetString(shopItem.NameID);
        Item_Name = strTitle;

        Item_Description = StringDictionary.GetString(shopItem.Description);

        if (Item_Sprite)
        {
            Item_Sprite.spriteName = shopItem.Sresource;
        }


        // GM items cost medals below the level limit and gold at or above it: with LevelLimit 10,
        // a level 9 player gets MPrice and a level 10 player gets GPrice.
        switch (shopItem.BuyType)
        {
            case "G": Cost = shopItem.GPrice; break;
            case "M": Cost = shopItem.MPrice; break;
            case "GM":
                {
                    if( PlayerInfomation.Instance.Level < shopItem.LevelLimit)
                    {
                        Cost = shopItem.MPrice;
                    }
                    else
                    {
                        Cost = shopItem.GPrice;
                    }
                    break;
                }
        }

        // Start to read item information from inventory
        if (PlayerInfomation.Instance.Inven.ContainsKey(shopItem.Index))
        {
            Quantity = PlayerInfomation.Instance.Inven[shopItem.Index].Amount;
        }
        else
        {
            Quantity = 0;
        }

        if (QuantityLabel)
        {
            if (DataTable.Instance.m_mapRandomBoxItemInnerShop.ContainsKey(Index)) //랜덤 박스면 수량을 표시하지 않는다.
            {
                QuantityLabel.text = string.Empty;
            }
            else
            {
                // n0 adds group separators and no decimals, so 12345 shows as 12,345 under an
                // English culture.
                QuantityLabel.text = string.Format("{0:n0}", Quantity);
            }
                
        }

        // Update Expire Time
        if (ExpireTimeLabel)
        {
            // The label is shown only for an owned item whose ExpireTime is positive and that
            // GetExpireTime still reports time for; every other case hides it.
            if (PlayerInfomation.Instance.Inven.ContainsKey(shopItem.Index))
            {
                Invenitem inven = new Invenitem();
                inven = PlayerInfomation.Instance.Inven[shopItem.Index];
                if (inven.ExpireTime > 0)
                {
                    string f = GetExpireTime(inven.ExpireTime);
                    if (f != string.Empty)
                    {
                        ExpireTimeLabel.gameObject.SetActive(true);
                        ExpireTimeLabel.text = GetExpireTime(inven.ExpireTime);
                    }
                    else
                    {
                        ExpireTimeLabel.gameObject.SetActive(false);
                    }
                }
                else
                {
                    ExpireTimeLabel.gameObject.SetActive(false);
                }
            }
            else
            {
                ExpireTimeLabel.gameObject.SetActive(false);
            }
        }


        // The focus mark lights when this slot's record is the parent window's focused one; with
        // no parent set, the mark is left as it was.
        if (focusItemSpriteMark)
        {
            if(ParentShopWindow != null)
            {
                if (ParentShopWindow.CurrFocusItemIndex == shopItem.Index)
                {
                    focusItemSpriteMark.gameObject.SetActive(true);
                }
                else
                {
                    focusItemSpriteMark.gameObject.SetActive(false);
                }
            }
            else if (ParentShopMissileWindow != null)
            {
                if (ParentShopMissileWindow.CurrForcusItemIndex == shopItem.Index)
                {
                    focusItemSpriteMark.gameObject.SetActive(true);
                }
                else
                {
                    focusItemSpriteMark.gameObject.SetActive(false);
                }
            }
            else if (ParentShopContributionWindow != null)
            {
                if (ParentShopContributionWindow.CurrForcusItemIndex == shopItem.Index)
                {
                    focusItemSpriteMark.gameObject.SetActive(true);
                }
                else
                {
                    focusItemSpriteMark.gameObject.SetActive(false);
                }
            }
        }

        if (EquippedItemSpriteMark)
        {
            // Only equip slots 1, 2 and 4 are compared.
            if (
               (PlayerInfomation.Instance.EquipItem1 == shopItem.Index)
               ||
               (PlayerInfomation.Instance.EquipItem2 == shopItem.Index)
               ||
               (PlayerInfomation.Instance.EquipItem4 == shopItem.Index)
             )
            {
                EquippedItemSpriteMark.gameObject.SetActive(true);
            }
            else
            {
                EquippedItemSpriteMark.gameObject.SetActive(false);
            }

        }

        // Worked case: an item that is both on sale and ProductType 1 ends as Sale, because once
        // Sale (1) is set the check New (2) < Sale (1) fails; an item that is only ProductType 1
        // gets New, since 2 < None (3).
        MarkState spritestate = MarkState.None;    
        if (DataTable.Instance.m_SaleData.ContainsKey(shopItem.Index))
        {
            if (MarkState.Sale < spritestate)
            {
                spritestate = MarkState.Sale;
            }
        }

        if (shopItem.ProductType == 1)
        {
            if(MarkState.New < spritestate)
            {
                spritestate = MarkState.New; 
            }
        }

        SetMark(spritestate);

        //2016 08 08 컨트리뷰션 비교
        if (DataTable.Instance.m_mapItemContributionShop.ContainsKey(Index))
        {
            REWARD_CONTRIBUTION lock_table = new REWARD_CONTRIBUTION();
            lock_table = null;

            // The entry's ContributionLimit is a key into the reward-contribution table. A missing
            // row locks the slot with the default text, a season point total at or above
            // MinContributionValue unlocks it, and a lower total locks it with the reward's title.
            int RewardValue = DataTable.Instance.m_mapItemContributionShop[Index].ContributionLimit;

            if (DataTable.Instance.m_mapRewardContribution.ContainsKey(RewardValue))
            {
                lock_table = DataTable.Instance.m_mapRewardContribution[RewardValue];
            }

            if (lock_table == null)
            {
                SetLock();
            }
            else if (PlayerInfomation.Instance.RBattleSeasonPoint >= lock_table.MinContributionValue)
            {
                SetUnLock();
            }
            else
            {
                SetLock(StringDictionary.GetString(lock_table.ContributionTitleID));
            }
        }
        else
        {
            // Items outside the contribution shop also go through SetLock, which acts only when
            // LockObject is assigned.
            SetLock();
        }
    }

    /// <summary>
    /// Shows at most one of the sale and new marks; None, Event and any other value hide both. The
    /// shown mark's child label gets an outline and a scale of 22.
    /// </summary>
    void SetMark(MarkState state)
    {
        switch (state)
        {
            case MarkState.None:
                {
                    if (SaleMarkObj)
                    {
                        SaleMarkObj.gameObject.SetActive(false);
                    }

                    if (NewMarkObj)
                    {
                        NewMarkObj.SetActive(false);
                    }
                }
                break;
            case MarkState.New:
                {
                    if (SaleMarkObj)
                    {
                        SaleMarkObj.gameObject.SetActive(false);
                    }

                    if (NewMarkObj)
                    {
                        NewMarkObj.SetActive(true);
                        UILabel text = NewMarkObj.GetComponentInChildren<UILabel>();
                        if (text)
                        {
                            text.effectStyle = UILabel.Effect.Outline;
                            text.effectDistance = new Vector2(2f, 2f);
                            text.transform.localScale = new Vector3(22, 22, 0f);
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
                        if (text)
                        {
                            text.effectStyle = UILabel.Effect.Outline;
                            text.effectDistance = new Vector2(2f, 2f);
                            text.transform.localScale = new Vector3(22, 22, 0f);
                        }
                    }

                    if (NewMarkObj)
                    {
                        NewMarkObj.SetActive(false);
                    }
                }
                break;
            default:
                {
                    if (SaleMarkObj)
                    {
                        SaleMarkObj.gameObject.SetActive(false);
                    }

                    if (NewMarkObj)
                    {
                        NewMarkObj.SetActive(false);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Returns the time left until ItemExpireTime, counted from the server's current time and
    /// treated as seconds, as a two-digit minutes:seconds string after whole days and hours are
    /// removed; an expiry at or before the current time returns empty.
    /// </summary>
    public string GetExpireTime(ulong ItemExpireTime)
    {
        if (ItemExpireTime <= ServerManager.Instance.m_tmCurrentTime)
            return string.Empty;

        ulong removeTime = ItemExpireTime - ServerManager.Instance.m_tmCurrentTime;

        // Worked case: 90125 seconds left gives day 1, hour (90125-86400)/3600 = 1, minute
        // (3725-3600)/60 = 2 and second 125 % 60 = 5, so the result is 02:05.
        ulong day = removeTime / 86400;
        ulong hour = (removeTime - 86400 * day) / 3600;
        ulong minute = (removeTime - 86400 * day - 3600 * hour) / 60;
        ulong second = (removeTime - 86400 * day - 3600 * hour) % 60;


        string strTime = string.Empty;

        string strhour = null;
        string strminute = null;
        string strsecond = null;

        strhour = hour.ToString("D2");
        strminute = minute.ToString("D2");
        strsecond = second.ToString("D2");

        strTime = strminute + ":" + strsecond;

        // A remainder with zero minutes and zero seconds, such as exactly 3600 seconds left,
        // returns empty, which makes SetShopItem hide the label.
        if (minute > 0 || second > 0)
            return strTime;


        return string.Empty;
    }

    /// <summary>
    /// Hides both the placeholder and the item and clears the equipped mark; every referenced field
    /// must be assigned, since none is null-checked.
    /// </summary>
    public void TurnOffItemImage()
    {
        ExpireTimeLabel.text = string.Empty;
        EmptyItemBackBoard.gameObject.SetActive(false);
        ItemObject.SetActive(false);
        EquippedItemSpriteMark.gameObject.SetActive(false);
    }
    /// <summary>
    /// Also activates this slot's own GameObject, so it can bring back a slot that was disabled.
    /// </summary>
    public void TurnOnItemImage()
    {
        EmptyItemBackBoard.gameObject.SetActive(false);
        ItemObject.SetActive(true);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Sets the equipped mark directly without reading the player's equip slots; the next
    /// SetShopItem recomputes it from EquipItem1, 2 and 4.
    /// </summary>
    public void EquipItems()
    {
        LogManager.ShowLog("EquipItems()");
        EquippedItemSpriteMark.gameObject.SetActive(true);
    }

    public void ReleaseEquipItems()
    {
        LogManager.ShowLog("ReleaseEquipItems()");
        EquippedItemSpriteMark.gameObject.SetActive(false);
    }

    /// <summary>
    /// 2016 08 08 컨트리뷰션 관련
    /// </summary>
    void SetLock(string strLockDesc = "Lock")
    {
        // Greys the icon, hides the quantity and expire labels and writes strLockDesc in white;
        // nothing changes unless LockObject is assigned.
        if (LockObject)
        {
            LockObject.SetActive(true);

            //Item_Sprite색 어둡게
            if (Item_Sprite)
            {
                Item_Sprite.color = Color.gray;
            }
            //수량 비표시
            if (QuantityLabel)
            {
                QuantityLabel.gameObject.SetActive(false);
            }

            //효력시간 비표시
            if (ExpireTimeLabel)
            {
                ExpireTimeLabel.gameObject.SetActive(false);
            }
                    
            //Lock 표시
            if(LockDesc)
            {
                LockDesc.color = Color.white;
                LockDesc.text = strLockDesc;
            }
        }

    }
    /// <summary>
    /// Undoes SetLock and shows the quantity and expire labels again, whatever SetShopItem set for
    /// them earlier; like SetLock, it needs LockObject.
    /// </summary>
    void SetUnLock()
    {
        if (LockObject)
        {
            LockObject.SetActive(false);

            //Item_Sprite색 원래색
            if (Item_Sprite)
            {
                Item_Sprite.color = Color.white;
            }

            //수량 표시
            if (QuantityLabel)
            {
                QuantityLabel.gameObject.SetActive(true);
            }

            //효력시간 표시
            if(ExpireTimeLabel)
            {
                ExpireTimeLabel.gameObject.SetActive(true);
            }
        }
    }
}

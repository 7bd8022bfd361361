/*
 * Drives one shop slot. SetPurchasePopupUIItem copies an item's key, price, reward amount, image,
 * sale mark, description and product code into the slot's widgets. PushBuyButton passes the stored
 * key and reward amount to PurchasePopupUI.BuyItemWithMassage, reached through MainUI.PurchaseUI.
 * The amount passed is the reward count chosen by the item's DisplayType, which is what the popup
 * checks against the fuel and gold caps.
 */
using UnityEngine;

[System.Serializable]
public class PurchasePopupUIItem : MonoBehaviour
{
    private int Index;

    public UILabel ItemnAmountLabel;
    private int ItemnAmount;

    public UILabel CostLabel;
    private int Cost;

    public UILabel DescLabel;

    public GameObject SaleMarkObject;
    public UISprite BuyMethodSprite;

    public UITexture PurchaseTexture;

    public bool GameObjectActivity;

    private Texture DefaultProfileImage;

    public string ProductCode;
    public string State;

    void Awake()
    {
        // Loaded once here and used whenever an item has no texture name.
        DefaultProfileImage = (Texture)Resources.Load("common_faceslot_big");
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Show()
    {
        GameObjectActivity = true;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        GameObjectActivity = true;
        gameObject.SetActive(true);
    }

    public void SetCost(string strCost)
    {
        CostLabel.text = strCost;
    }
    
    /// <summary>
    /// Cost starts at 0 and is set only for gold or medal prices, where a sale price from
    /// CheckSaleCost replaces the list price when it parses as an integer. A cash-priced item hides
    /// the price icon and leaves CostLabel for SetCost to fill.
    /// </summary>
    public void SetPurchasePopupUIItem(CItemBase Item)
    {
        Index = Item.Index;
        Cost = 0;
        if (Item.GPrice != 0)
        {
            int iInnerItemCost;

            if (!int.TryParse(GameManager.Instance.CheckSaleCost(Item.Index), out iInnerItemCost))
            {
                iInnerItemCost = Item.GPrice;
            }

            Cost = iInnerItemCost;

            if (BuyMethodSprite)
            {
                BuyMethodSprite.gameObject.SetActive(true);
                BuyMethodSprite.spriteName = ("shop_icon_gold");
            }

            CostLabel.text = string.Format("{0:n0}", Cost);
        }
        else if (Item.MPrice != 0)
        {
            int iOuterItemCost;

            if (!int.TryParse(GameManager.Instance.CheckSaleCost(Item.Index), out iOuterItemCost))
            {
                iOuterItemCost = Item.MPrice;
            }

            Cost = iOuterItemCost;

            if (BuyMethodSprite)
            {
                BuyMethodSprite.gameObject.SetActive(true);
                BuyMethodSprite.spriteName = ("shop_icon_medal");
            }

            CostLabel.text = string.Format("{0:n0}", Cost);
        }
        else if (Item.CPrice != 0)
        {
            if (BuyMethodSprite)
            {
                BuyMethodSprite.gameObject.SetActive(false);
            }
        }
        // A null or empty Tresource falls back to the default image.
        if (Item.Tresource != null && Item.Tresource != string.Empty)
        {
            if (PurchaseTexture != null)
            {
                PurchaseTexture.mainTexture = (Texture)Resources.Load(Item.Tresource);
            }
        }
        else
        {
            if (PurchaseTexture != null)
            {
                PurchaseTexture.mainTexture = DefaultProfileImage;
            }
        }

        // The sale mark shows only when m_SaleData holds the item key.
        if (DataTable.Instance.m_SaleData.ContainsKey(Item.Index))
        {
            if (SaleMarkObject != null)
            {
                SaleMarkObject.SetActive(true);
            }
        }
        else
        {
            if (SaleMarkObject != null)
            {
                SaleMarkObject.SetActive(false);
            }
        }

        // DisplayType "O", "G" or "M" picks which reward count is shown and later passed to the
        // buy flow; any other value keeps the previous amount. Gold amounts go through
        // WWUtil.GetGold, while the other two use group separators.
        if (Item.DisplayType == "O")
        {
            ItemnAmount = Item.OReward;
            ItemnAmountLabel.text = string.Format("{0:n0}", ItemnAmount);
        }
        else if (Item.DisplayType == "G")
        {
            ItemnAmount = Item.GReward;
            ItemnAmountLabel.text = WWUtil.GetGold(ItemnAmount);
        }
        else if (Item.DisplayType == "M")
        {
            ItemnAmount = Item.MReward;
            ItemnAmountLabel.text = string.Format("{0:n0}", ItemnAmount);
        }

        if (DescLabel)
        {

            // A non-empty description is inserted into localized template 28929; an empty or null
            // one is written as it is.
            if (!string.IsNullOrEmpty(Item.StrDescription))
                DescLabel.text = string.Format(StringDictionary.GetString(28929), Item.StrDescription);
            else
                DescLabel.text = Item.StrDescription;
        }

        ProductCode = Item.AOSProductCode;
    }

    public void PushBuyButton()
    {
        CrittercismInit.SetLeaveBreadcrumb("Pruchase Item Try _ " + Index);
        GameManager.Instance.MainUI.PurchaseUI.PurchasePopupUI.BuyItemWithMassage(Index, GetnAmount());
    }


    public int GetnAmount()
    {
        return ItemnAmount;
    }
}

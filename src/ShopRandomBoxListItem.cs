/*
 * Drives one entry in a random-box shop list. Show stores the delegate, sets GameActivity and
 * calls Refresh. Refresh classifies the entry as Normal, Sale or Limit from the item event and
 * derives prices and description text. It then pushes them into the labels, sprites, backgrounds
 * and purchase button for that type. For Sale and Limit entries, a coroutine redraws the remaining
 * time every frame while GameActivity stays true and greys the button once the entry can no longer
 * be bought; IsBuyItem repeats the same expiry and stock checks to produce an error message.
 */
using UnityEngine;
using System;
using System.Collections;

public class ShopRandomBoxListItem : MonoBehaviour
{
	/// <summary>
	/// Values double as array indices: SetItemBackGround activates ItemBackGround[(int)Type] and
	/// SetItemPurchaseButtonInfo shows PurchaseButtonInfos[(int)Type]. PurchaseType_Count (3) is
	/// the upper bound checked there.
	/// </summary>
	public enum PurchaseType
	{
		PurchaseType_Normal = 0,
		PurchaseType_Sale,
		PurchaseType_Limit,
		PurchaseType_Count,
	}

	/// <summary>
	/// Keeps the DisplayItemRemainDateTime loop alive; Show sets it true and Hide sets it false.
	/// </summary>
	public bool GameActivity = false;

	public PurchaseType Type = PurchaseType.PurchaseType_Normal;

	public UILabel ItemNameLabel = null;

	public UISprite ItemIconSprite = null;

	public UILabel ItemRemainDateTimeLabel = null;

	public UILabel ItemConditionLabel = null;

	public UISlicedSprite ButtonBackGround = null;

	public UITexture[] ItemBackGround = null;

	public UISprite ItemPriceCoinSprite = null;

	public UISprite ItemPriceMedalSprite = null;

	public GameObject ButtonGameObject = null;

	/// <summary>
	/// Set by Show and the only target of PushButton; while null, presses are ignored.
	/// </summary>
	private ShopRandomBoxDelegate mRandomBoxDelegate = null;

	private int mItemIDX = 0;

	/// <summary>
	/// Filled only for limit events and reset to empty on each Refresh.
	/// </summary>
	private string mItemKey = string.Empty;
	/// <summary>
	/// Event price for Sale and Limit entries, otherwise the item's GPrice or MPrice as picked by
	/// BuyType.
	/// </summary>
	private int mPrice = 0;
	private int mLimitMaxItemCount = 0;
	private int mLimitCurItemCount = 0;
	/// <summary>
	/// Seconds counted from the shifted epoch used by RefreshRemainDateTime; zero is treated as an
	/// already ended period. These event fields keep their previous values when Refresh receives no
	/// event.
	/// </summary>
	private ulong mRemainUnixTimeStamp = 0uL;
	private DateTime mRemainLocalDateTime = default(DateTime);

	/// <summary>
	/// One purchase button layout per PurchaseType; CostOffLabel receives the pre-event base price.
	/// </summary>
	[Serializable]
	public class PurchaseButtonInfo
	{
		public GameObject Object = null;
		public UILabel CostLabel = null;
		public UILabel CostOffLabel = null;
	}

	public PurchaseButtonInfo[] PurchaseButtonInfos = null;

	public int ItemIDX
	{
		get
		{
			return mItemIDX;
		}
	}

	public string ItemKey
	{
		get
		{
			return mItemKey;
		}
	}

	public int Price
	{
		get
		{
			return mPrice;
		}
	}

	public int LimitMaxItemCount
	{
		get
		{
			return mLimitMaxItemCount;
		}
	}

	public int LimitCurItemCount
	{
		get
		{
			return mLimitCurItemCount;
		}
	}

	public ulong RemainUnixTimeStamp
	{
		get
		{
			return mRemainUnixTimeStamp;
		}
	}

	public DateTime RemainLocalDateTime
	{
		get
		{
			return mRemainLocalDateTime;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Adds the timestamp as seconds to 1970-01-01 09:00:00, the Unix epoch moved nine hours
	/// forward, and the result is compared with ServerManager's server time. Example: 3600 gives
	/// 1970-01-01 10:00:00.
	/// </summary>
	private DateTime RefreshRemainDateTime(ulong unixTimeStamp)
	{
		DateTime timeInSeconds = DateTime.Parse("1970-01-01 09:00:00");
		TimeSpan other = TimeSpan.FromSeconds((double)unixTimeStamp);
		return timeInSeconds + other;
	}

	public void SetItemName(string text)
	{
		if (null != ItemNameLabel)
		{
			ItemNameLabel.text = text;
		}
	}

	/// <summary>
	/// Shows only the background whose index equals Type, e.g. Sale (1) turns on element 1 and
	/// hides the others. Null slots are skipped but still advance the index, so positions stay
	/// aligned with the enum.
	/// </summary>
	public void SetItemBackGround()
	{
		int num = 0;
		UITexture[] itemBackGround = ItemBackGround;
		foreach (UITexture uITexture in itemBackGround)
		{
			if (null != uITexture)
			{
				uITexture.gameObject.SetActive(num == (int)Type);
			}
			num++;
		}
	}

	/// <summary>
	/// Uses the item table's Tresource as the sprite name; an unknown index leaves the previous
	/// sprite in place.
	/// </summary>
	public void SetItemIcon( int itemIDX)
	{
		if (DataTable.Instance.m_mapItemBase.ContainsKey(itemIDX) && null != ItemIconSprite)
		{
			ItemIconSprite.spriteName = DataTable.Instance.m_mapItemBase[itemIDX].Tresource;
		}
	}

	/// <summary>
	/// Normal entries always pass. Otherwise each failed check overwrites errorCode, so with
	/// several failures the stock message wins over the expiry one. The result is true only if
	/// errorCode ends empty, so callers must pass an empty, non-null string.
	/// </summary>
	public bool IsBuyItem(ref string errorCode)
	{
		if (Type == PurchaseType.PurchaseType_Normal)
		{
			return true;
		}
		// A zero timestamp counts as an ended period; the message is chosen by Type, Limit versus
		// Sale.
		if (0uL >= mRemainUnixTimeStamp)
		{
			if (Type == PurchaseType.PurchaseType_Limit)
			{
				errorCode = StringDictionary.GetString(23020);
			}
			else
			{
				errorCode = StringDictionary.GetString(23021);
			}
		}
		DateTime serverTime = ServerManager.Instance.GetServerTime();
		DateTime dateTime = RefreshRemainDateTime(mRemainUnixTimeStamp);
		TimeSpan timeSpan = dateTime - serverTime;
		if (0.0 >= timeSpan.TotalSeconds)
		{
			if (Type == PurchaseType.PurchaseType_Limit)
			{
				errorCode = StringDictionary.GetString(23020);
			}
			else
			{
				errorCode = StringDictionary.GetString(23021);
			}
		}
		// Limit entries also fail when the sold count has reached the maximum, e.g. 50 of 50.
		if (Type == PurchaseType.PurchaseType_Limit && LimitCurItemCount >= LimitMaxItemCount)
		{
			errorCode = StringDictionary.GetString(23019);
		}
		return errorCode.Length == 0;
	}

	/// <summary>
	/// Sets isAvailable true only while time remains and, for Limit entries, stock remains. The
	/// largest unit with more than one whole amount is shown, truncated: 90000 seconds is 1.04
	/// days, shown as 1 day. Exactly 86400 seconds is not more than 1.0 day, so it shows as 24
	/// hours.
	/// </summary>
	public string GetItemRemainDateTime(ref bool isAvailable)
	{
		isAvailable = false;
		if (0uL >= mRemainUnixTimeStamp)
		{
			if (Type == PurchaseType.PurchaseType_Limit)
			{
				return "한정판 기간 종료";
			}
			return "세일 기간 종료";
		}
		DateTime serverTime = ServerManager.Instance.GetServerTime();
		DateTime dateTime = RefreshRemainDateTime(mRemainUnixTimeStamp);
		TimeSpan timeSpan = dateTime - serverTime;
		if (0.0 >= timeSpan.TotalSeconds)
		{
			if (Type == PurchaseType.PurchaseType_Limit)
			{
				return "한정판 기간 종료";
			}
			return "세일 기간 종료";
		}
		isAvailable = true;
		string result = string.Empty;
		if (1.0 < timeSpan.TotalDays)
		{
			result = string.Format("{0} " + StringDictionary.GetString("시간_일"), (int)timeSpan.TotalDays);
		}
		else if (1.0 < timeSpan.TotalHours)
		{
			result = string.Format("{0} " + StringDictionary.GetString("시간_시"), (int)timeSpan.TotalHours);
		}
		else if (1.0 < timeSpan.TotalMinutes)
		{
			result = string.Format("{0} " + StringDictionary.GetString("시간_분"), (int)timeSpan.TotalMinutes);
		}
		else
		{
			result = string.Format("{0} " + StringDictionary.GetString("시간_초"), (int)timeSpan.TotalSeconds);
		}
		// Limit entries append sold/maximum counts inside an NGUI color tag, and a sold-out entry
		// becomes unavailable even while time remains.
		if (Type == PurchaseType.PurchaseType_Limit)
		{
			result += string.Format(" ([ffff00] {0} / {1} [-])", LimitCurItemCount, LimitMaxItemCount);
			if (LimitCurItemCount >= LimitMaxItemCount)
			{
				isAvailable = false;
			}
		}
		return result;
	}

	/// <summary>
	/// Each frame while GameActivity is true, rewrites the time label and tints the button.
	/// Available entries get white with full-alpha labels, unavailable ones gray with half-alpha
	/// labels. Clearing GameActivity ends the loop at its next check.
	/// </summary>
	private IEnumerator DisplayItemRemainDateTime()
	{
		while (GameActivity)
		{
			bool isAvailable = true;
			if (null != ItemRemainDateTimeLabel)
			{
				ItemRemainDateTimeLabel.text = GetItemRemainDateTime(ref isAvailable);
			}
			float alpha = 1f;
			Color color = Color.white;
			if (!isAvailable)
			{
				color = Color.gray;
				alpha = 0.5f;
			}
			if ((null != ButtonBackGround) && ( null != ButtonBackGround))
			{
				ButtonBackGround.color = color;
			}
			if (null != ButtonGameObject)
			{
				// Labels are fetched every frame, so labels added under the button later are also
				// faded.
				UILabel[] mUILabels = ButtonGameObject.GetComponentsInChildren<UILabel>();
				UILabel[] array = mUILabels;
				foreach (UILabel mUILabel in array)
				{
					mUILabel.alpha = alpha;
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Needs ItemRemainDateTimeLabel assigned. Normal entries get an empty label and no loop, so
	/// their button tint is left as it was.
	/// </summary>
	public void SetItemRemainDateTime()
	{
		ItemRemainDateTimeLabel.text = string.Empty;
		if (Type == PurchaseType.PurchaseType_Limit || Type == PurchaseType.PurchaseType_Sale)
		{
			StartCoroutine(DisplayItemRemainDateTime());
		}
	}

	public void SetItemDescription(string text)
	{
		if (null != ItemConditionLabel)
		{
			ItemConditionLabel.text = text;
		}
	}

	/// <summary>
	/// Shows exactly one of the coin and medal sprites; IsItemPriceTypeMedal reads this state back.
	/// </summary>
	public void SetItemPriceIcon(bool bMedal)
	{
		if (bMedal)
		{
			if (null != ItemPriceCoinSprite)
			{
				ItemPriceCoinSprite.gameObject.SetActive(false);
			}
			if (null != ItemPriceMedalSprite)
			{
				ItemPriceMedalSprite.gameObject.SetActive(true);
			}
		}
		else
		{
			if (null != ItemPriceCoinSprite)
			{
				ItemPriceCoinSprite.gameObject.SetActive(true);
			}
			if (null != ItemPriceMedalSprite)
			{
				ItemPriceMedalSprite.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Reflects the last SetItemPriceIcon call; without a medal sprite it reports coin.
	/// </summary>
	public bool IsItemPriceTypeMedal()
	{
		if (null != ItemPriceMedalSprite)
		{
			return ItemPriceMedalSprite.gameObject.activeSelf;
		}
		return false;
	}

	/// <summary>
	/// Hides every button, then shows only the one indexed by Type, so PurchaseButtonInfos needs at
	/// least Type+1 entries. Medal costs get thousands separators, gold costs go through
	/// WWUtil.GetGold. A Type of 3 or more returns right after hiding, leaving the background
	/// sprite unchanged.
	/// </summary>
	public void SetItemPurchaseButtonInfo(bool isMedal, int cost, int costOff = 0)
	{
		for (int i = 0; i < PurchaseButtonInfos.Length; i++)
		{
			if (PurchaseButtonInfos[i] != null && null != PurchaseButtonInfos[i].Object)
			{
				PurchaseButtonInfos[i].Object.SetActive(false);
			}
		}
		if (3 <= (int)Type)
		{
			return;
		}
		if (PurchaseButtonInfos[(int)Type] != null)
		{
			if (null != PurchaseButtonInfos[(int)Type].Object)
			{
				PurchaseButtonInfos[(int)Type].Object.SetActive(true);
			}
			if (null != PurchaseButtonInfos[(int)Type].CostLabel)
			{
				if (isMedal)
				{
					PurchaseButtonInfos[(int)Type].CostLabel.text = string.Format("{0:n0}", cost);
				}
				else
				{
					PurchaseButtonInfos[(int)Type].CostLabel.text = WWUtil.GetGold(cost);
				}
			}
			if (null != PurchaseButtonInfos[(int)Type].CostOffLabel)
			{
				if (isMedal)
				{
					PurchaseButtonInfos[(int)Type].CostOffLabel.text = string.Format("{0:n0}", costOff);
				}
				else
				{
					PurchaseButtonInfos[(int)Type].CostOffLabel.text = WWUtil.GetGold(costOff);
				}
			}
		}
		if (isMedal)
		{
			if (null != ButtonBackGround)
			{
				ButtonBackGround.spriteName = "hangar_btn_violet_n3";
			}
		}
		else if (null != ButtonBackGround)
		{
			ButtonBackGround.spriteName = "hangar_btn_n3";
		}
	}

	/// <summary>
	/// Starts from Normal and switches to Limit or Sale only when an event with that type string is
	/// present, so the Limit and Sale branches below can rely on itemEvent being non-null. The
	/// setter calls at the end must follow the Type change because the background, timer and button
	/// all read Type.
	/// </summary>
	public void Refresh(RandomBoxItemInfo itemInfo)
	{
		Type = PurchaseType.PurchaseType_Normal;
		mItemIDX = ((itemInfo.Item != null) ? itemInfo.Item.Index : 0);
		//mItemIDX 아이템 인덱스
		mItemKey = string.Empty;
		mPrice = 0;
		if(itemInfo.itemEvent != null)
		{
			if("limit" == itemInfo.itemEvent.RandomBoxEventType)
			{
				mItemKey = itemInfo.itemEvent.RandomBoxItemKey;
				Type = PurchaseType.PurchaseType_Limit;
			}
			else if ( "sale" == itemInfo.itemEvent.RandomBoxEventType )
			{
				Type = PurchaseType.PurchaseType_Sale;
			}
		}
		string itemName = StringDictionary.GetString( itemInfo.Item.NameID );
		string description = string.Empty;
		// Only BuyType "M" picks the medal icon, while every BuyType other than "G" takes MPrice.
		bool isMedaBuy = ( "M" == itemInfo.Item.BuyType ) ? true : false;
		int originPrice = ( "G" == itemInfo.Item.BuyType ) ? itemInfo.Item.GPrice : itemInfo.Item.MPrice;
		int basePrice = 0;
		// For events, originPrice becomes the event price shown as the main cost, and basePrice
		// keeps the table price for the second cost label; normal entries pass 0 there.
		if ( Type == PurchaseType.PurchaseType_Limit )
		{
			// The description format receives the remaining stock, e.g. maximum 100 minus current
			// 37 gives 63.
			int remainCount = itemInfo.itemEvent.MaxItemCount - itemInfo.itemEvent.CurrentItemCount;
			description = string.Format( StringDictionary.GetString(itemInfo.Item.Description), remainCount);
			basePrice = originPrice;
			originPrice = itemInfo.itemEvent.RandomBoxItemPrice;
		}
		else if( Type == PurchaseType.PurchaseType_Sale )
		{
			// Discount percent from table price and event price, truncated: GPrice 800 with event
			// price 600 gives (1 - 0.75) * 100 = 25.
			int salePercent = 0;
			if ( "G" == itemInfo.Item.BuyType ) {
				salePercent = (int)( ( 1f - (float)itemInfo.itemEvent.RandomBoxItemPrice / (float)itemInfo.Item.GPrice ) * 100f );
			} else {
				salePercent = (int)( ( 1f - (float)itemInfo.itemEvent.RandomBoxItemPrice / (float)itemInfo.Item.MPrice ) * 100f );
			}
			description = string.Format( StringDictionary.GetString(itemInfo.Item.Description), salePercent);
			basePrice = originPrice;
			originPrice = itemInfo.itemEvent.RandomBoxItemPrice;
		}
		else
		{
			description = string.Format( StringDictionary.GetString(itemInfo.Item.Description) );
			basePrice = 0;
		}
		
		mPrice = originPrice;
		if(itemInfo.itemEvent != null)
		{
			mLimitMaxItemCount = itemInfo.itemEvent.MaxItemCount;
			mLimitCurItemCount = itemInfo.itemEvent.CurrentItemCount;
			mRemainUnixTimeStamp = itemInfo.itemEvent.ReMainUnixTimeStamp;
			mRemainLocalDateTime = DateTime.Now;
		}
		


		SetItemName(itemName);
		SetItemIcon(mItemIDX);
		SetItemBackGround();
		SetItemRemainDateTime();
		SetItemDescription(description);
		SetItemPriceIcon(isMedaBuy);
		SetItemPurchaseButtonInfo(isMedaBuy, originPrice, basePrice);
	}

	/// <summary>
	/// GameActivity must be true before Refresh so the timer coroutine started there enters its
	/// loop. The object is activated first because Unity will not start a coroutine on an inactive
	/// object.
	/// </summary>
	public void Show(ShopRandomBoxDelegate randomBoxDelegate,RandomBoxItemInfo itemInfo)
	{
		GameActivity = true;
		gameObject.SetActive(GameActivity);
		mRandomBoxDelegate = randomBoxDelegate;
		Refresh(itemInfo);
	}

	/// <summary>
	/// Clearing GameActivity and deactivating the object both end the timer coroutine.
	/// </summary>
	public void Hide()
	{
		GameActivity = false;
		gameObject.SetActive(GameActivity);
	}

	/// <summary>
	/// Passes this entry to the delegate; before Show has set one, nothing happens.
	/// </summary>
	public void PushButton()
	{
		if (null != mRandomBoxDelegate)
		{
			mRandomBoxDelegate.OnPushPurchaseButton(this);
		}
	}
}

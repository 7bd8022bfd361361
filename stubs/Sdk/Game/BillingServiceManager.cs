// Stand-in for the billing plugin's scene component (BillingServiceManager): the store through
// which medals and offer packages are bought for money. It takes no payment: every purchase ends
// unpaid, reported on the next frame to ServerManager.SendPurchase as a failed purchase (the
// path by which the store's answers reach the game and its servers). The host's scene adds it to
// a game object, as the scene did in the game.
using System;
using System.Collections.Generic;
using UnityEngine;

public class BillingServiceManager : MonoBehaviour
{
	/// <summary>
	/// The state ServerManager.BuyItem hands on to OnBuyItem; 2 shows the purchase toast and
	/// refreshes the player's info.
	/// </summary>
	public enum PurchaseCategory
	{
		COIN = 2,
	}

	private const string PURCHASE_ERROR_CANCELED = "canceled";

	private static BillingServiceManager StaticInstance = null;
	public static BillingServiceManager Instance
	{
		get { return StaticInstance; }
	}

	/// <summary>
	/// The products the store listed, by product code.
	/// </summary>
	public Dictionary<string, IAPProduct> Products = new Dictionary<string, IAPProduct>();

	private bool purchasing = false;
	private int purchaseItemIndex;
	private bool purchaseIsOfferPackage;
	private int purchaseOfferId;

	void Awake()
	{
		StaticInstance = this;
	}

	void OnDestroy()
	{
		if (StaticInstance == this)
		{
			StaticInstance = null;
		}
	}

	void Update()
	{
		if (purchasing == false)
		{
			return;
		}

		purchasing = false;

		Debug.Log("BillingServiceManager: purchase of " + purchaseItemIndex + " ended unpaid");

		if (ServerManager.Instance != null)
		{
			long purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			ServerManager.Instance.SendPurchase(string.Empty, purchaseItemIndex, purchaseTime, string.Empty, string.Empty, string.Empty,
				false, PURCHASE_ERROR_CANCELED, purchaseIsOfferPackage, purchaseOfferId);
		}
	}

	/// <summary>
	/// Asks the store for the products' details. Each code (empty slots aside) is listed; the
	/// stand-in store knows no prices.
	/// </summary>
	public void DisplayItem(string[] productIds)
	{
		foreach (string productId in productIds)
		{
			if (string.IsNullOrEmpty(productId) || Products.ContainsKey(productId))
			{
				continue;
			}

			Products.Add(productId, new IAPProduct());
		}
	}

	/// <summary>
	/// Opens a purchase of the item; it ends, unpaid, on the next frame.
	/// </summary>
	public void BuyItem(int itemIndex, bool isOfferPackage, int offerId)
	{
		Debug.Log("BillingServiceManager.BuyItem(" + itemIndex + ", " + isOfferPackage + ", " + offerId + ")");

		if (purchasing)
		{
			Debug.Log("BillingServiceManager: a purchase is already open");
			return;
		}

		purchasing = true;
		purchaseItemIndex = itemIndex;
		purchaseIsOfferPackage = isOfferPackage;
		purchaseOfferId = offerId;
	}

	public bool IsPurchasing()
	{
		return purchasing;
	}
}

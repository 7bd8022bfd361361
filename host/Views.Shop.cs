// The shop job's views: the shop (ShopUI) with its tabs, its info windows and their item slots
// (ShopItem) and buy buttons; the random boxes' list row, buy popup and result popup; the offer
// package popup and its banner in the lobby; the purchase popups (PurchaseUI, PurchasePopupUI,
// PurchaseAskPopup) and the purchase bar's level info with its victory message editor; the reward
// and pilot card popups that purchases and boxes may show; the battle screen's level-up popup.
using System.Reflection;
using UnityEngine;

public static partial class Views
{
	static partial void RegisterShop()
	{
		Prefab("ShopRandomBoxListItem", typeof(ShopRandomBoxListItem), script =>
		{
			ShopRandomBoxListItem row = (ShopRandomBoxListItem)script;
			// One purchase button per PurchaseType, in its order.
			row.PurchaseButtonInfos = new[] { Entry<ShopRandomBoxListItem.PurchaseButtonInfo>(row, "NormalButton"), Entry<ShopRandomBoxListItem.PurchaseButtonInfo>(row, "SaleButton"), Entry<ShopRandomBoxListItem.PurchaseButtonInfo>(row, "LimitButton") };
			foreach (ShopRandomBoxListItem.PurchaseButtonInfo info in row.PurchaseButtonInfos)
				Tap(info.Object, row.gameObject, "PushButton");
		});
		Prefab("RandomBoxBuyPopup", typeof(RandomBoxBuyPopup), script =>
		{
			Button(script, "BuyButton", "BuyItem");
			Button(script, "TenPurchaseButton", "ChangeAmount");
			Button(script, "CloseButton", "Hide");
		});
		Prefab("RandomBoxBuyItem", typeof(RandomBoxBuyItem));
		Prefab("RandomBoxResultUI", typeof(RandomBoxResultUI), script =>
		{
			RandomBoxResultUI result = (RandomBoxResultUI)script;
			RandomBoxProduct product = result.goOpenProduct.AddComponent<RandomBoxProduct>();
			product.goBackgroundTexture = Child(product, "goBackgroundTexture");
			Button(product, "SkipButton", "SkipMessage");
			SceneBuilder parts = new SceneBuilder(result.gameObject);
			result.RandomOneItem = parts.AddChild(result.RandomOneItemPanel.transform, typeof(RandomBoxResultItem), "RandomOneItem").gameObject;
			parts.Wire();
			Tap(result.goTouchLock, result.gameObject, "Hide");
		});
		Prefab("RandomBoxResultItem", typeof(RandomBoxResultItem));
		// The random boxes' models, which the box's opening plays.
		Prefab("box_supply_d", typeof(AnimationCallbackEffect), script => script.gameObject.AddComponent<Animation>());
		Prefab("OfferPackagePopup", typeof(OfferPackagePopup), script =>
		{
			OfferPackagePopup offer = (OfferPackagePopup)script;
			Tap(offer.goGoldBuyButton, offer.gameObject, "Buy");
			Tap(offer.goMedalBuyButton, offer.gameObject, "Buy");
			Tap(offer.goCashBuyButton, offer.gameObject, "Buy");
			Button(offer, "CloseButton", "Hide");
		});
		Prefab("OfferPackageContentsItem", typeof(OfferPackageContentsItem));
		Prefab("RewardUI", typeof(RewardUI), RewardTaps);
		Prefab("PilotCardAnimationPopUpUI", typeof(PilotCardAnimationPopUpUI), script =>
		{
			PilotCardAnimationPopUpUI card = (PilotCardAnimationPopUpUI)script;
			Tap(card.SkipButton, card.gameObject, "PushSkipButton");
			Button(card, "NextButton", "PushNextButton");
		});
		Prefab("PurchaseAskPopup", typeof(PurchaseAskPopup), script =>
		{
			PurchaseAskPopup ask = (PurchaseAskPopup)script;
			// One button per PurchaseType, in its order.
			ask.m_arPurchaseButton = new[] { Entry<PurchaseAskPopup.PurchaseButton>(ask, "GoldButton"), Entry<PurchaseAskPopup.PurchaseButton>(ask, "MedalButton") };
			Tap(ask.m_arPurchaseButton[0].BtnObject, ask.gameObject, "PurchaseWithGold");
			Tap(ask.m_arPurchaseButton[1].BtnObject, ask.gameObject, "PurchaseWithMedal");
			Button(ask, "CloseButton", "Hide");
		});
	}

	static partial void SceneShop(SceneBuilder scene)
	{
		ShopUI shop = (ShopUI)scene.Get(typeof(ShopUI));
		// The tabs: radio checkboxes named as OnTab reads them; their labels in Tapmode's order.
		Tab(shop, shop.MissileCheckbox, "Missile");
		Tab(shop, shop.ConsumptionCheckbox, "Consumption");
		Tab(shop, shop.RandomBoxCheckbox, "RandomBox");
		Tab(shop, shop.ContributionCheckbox, "Contribution");
		shop.TapLabelSet = new[] { Label(shop, "RandomBoxTabLabel"), Label(shop, "ConsumptionTabLabel"), Label(shop, "MissileTabLabel"), Label(shop, "ContributionTabLabel") };
		Button(shop, "CancelButton", "PushCancelBtn");

		// Each window's item slots (ItemSlot 1.. as the windows index them) and its buy buttons
		// (ButtonType's order: gold, medals, sale; the item window's fourth: the evade upgrade).
		ShopItemInfoWindowUI items = shop.m_ShopItemInfoWindowUI;
		for (int slot = 1; slot <= 3; slot++)
			items.m_shopItem.Add(Slot(items, slot, item => item.ParentShopWindow = items));
		foreach (string name in new[] { "GoldBuy", "MedalBuy", "Sale", "Evade" })
			items.ButtonSet.Add(BuyButton<ShopItemInfoWindowUI.ButtonObject>(items, items.ButtonSetObject, name, name == "Evade" ? "UpgradeEvade" : "BuyItem"));
		items.m_UserEvadeItem = Entry<ShopItemInfoWindowUI.UserEvadeItem>(items, "UserEvadeItem");
		Button(items, "UpgradeEvadeButton", "PushUpgradeEvadeButton");
		// One item at a time until the ten-pack checkbox is ticked.
		items.BundleCheckBox.startsChecked = false;

		ShopMissileInfoWindowUI missiles = shop.m_ShopMissileInfoWindowUI;
		for (int slot = 1; slot <= 4; slot++)
			missiles.m_shopItem.Add(Slot(missiles, slot, item => item.ParentShopMissileWindow = missiles));
		foreach (string name in new[] { "GoldBuy", "MedalBuy", "Sale" })
			missiles.ButtonSet.Add(BuyButton<ShopMissileInfoWindowUI.ButtonObject>(missiles, missiles.ButtonSetObject, name, "BuyItem"));
		missiles.BundleCheckBox.startsChecked = false;

		ShopContributionInfoWindowUI contribution = shop.m_ShopContributionInfoWindowUI;
		contribution.m_shopItem.Add(Slot(contribution, 1, item => item.ParentShopContributionWindow = contribution));
		foreach (string name in new[] { "GoldBuy", "MedalBuy", "Sale" })
			contribution.ButtonSet.Add(BuyButton<ShopContributionInfoWindowUI.ButtonObject>(contribution, contribution.ButtonSetObject, name, "BuyItem"));

		// The purchase popup's slots (as many as it fills) and buttons, and the level info's.
		PurchaseUI purchase = (PurchaseUI)scene.Get(typeof(PurchaseUI));
		PurchasePopupUI packages = purchase.PurchasePopupUI;
		for (int slot = 1; slot <= 5; slot++)
		{
			PurchasePopupUIItem item = (PurchasePopupUIItem)scene.AddChild(packages.PurchasePopupUIPanel.transform, typeof(PurchasePopupUIItem), "PurchaseItem" + slot);
			Button(item, "BuyButton", "PushBuyButton");
			packages.m_PurchasePopupUIItem.Add(item);
		}
		Button(packages.PurchasePopupUIPanel.transform, "CloseButton", packages.gameObject, "Hide");
		Tap(purchase.ShowPurchasePlayerLevelInfoButton, purchase.gameObject, "PushShowPlayerInfoPopupButton");
		Buttons(purchase, "StartSettingButton");
		PurchasePlayerLevelInfoPopup info = purchase.PurchasePlayerLevelInfoPopup;
		Button(info, "CloseButton", "Close");
		Buttons(info, "Show_InputVictoryMessagePopup");
		// The victory message's editor: its box, and buttons that send the text and close it.
		GameObject editor = info.EditVictoryMessagePopup;
		info.VictoryMessageEditBox.transform.parent = editor.transform;
		Buttons(editor.transform, info.gameObject, "OnEditVictoryMessage", "Hide_EditVictoryMessagePopup");
		editor.SetActive(false);

		// The offer package's banner in the lobby opens its popup when tapped.
		LobbyUI lobby = (LobbyUI)scene.Get(typeof(LobbyUI));
		lobby.OfferPackageDisplay.gameObject.AddComponent<BoxCollider>();
	}

	static void Tab(ShopUI shop, UICheckbox tab, string name)
	{
		tab.gameObject.name = name;
		tab.radioButtonRoot = shop.transform;
		tab.eventReceiver = shop.gameObject;
		tab.functionName = "OnTab";
	}

	static UILabel Label(Component owner, string name)
	{
		return Child(owner, name).AddComponent<UILabel>();
	}

	// An item slot that a window fills from the item table; tapped, it tells its window (the
	// parent that setParent sets).
	static ShopItem Slot(Component window, int slot, System.Action<ShopItem> setParent)
	{
		ShopItem item = Child(window, "ShopItem" + slot).AddComponent<ShopItem>();
		item.gameObject.AddComponent<BoxCollider>();
		item.QuantityLabel = Label(item, "QuantityLabel");
		setParent(item);
		return item;
	}

	// A window's buy button entry (a ButtonObject) under buttons, whose button sends function to
	// the window.
	static T BuyButton<T>(Component window, GameObject buttons, string name, string function) where T : new()
	{
		T entry = Entry<T>(buttons.transform, name);
		Component button = (Component)typeof(T).GetField("Button").GetValue(entry);
		button.gameObject.name = name + "Button";
		Tap(button, window.gameObject, function);
		return entry;
	}

	// An entry of a [Serializable] class that the code indexes, under owner: its first GameObject
	// field is the entry's own object, named name; its other objects and widgets are its children,
	// named after their fields.
	static T Entry<T>(Component owner, string name) where T : new()
	{
		T entry = new T();
		GameObject root = null;
		foreach (FieldInfo field in typeof(T).GetFields())
		{
			if (field.FieldType == typeof(GameObject) && root == null)
				field.SetValue(entry, root = Child(owner, name));
		}
		root = root ?? Child(owner, name);
		foreach (FieldInfo field in typeof(T).GetFields())
		{
			if (field.GetValue(entry) != null)
				continue;
			if (field.FieldType == typeof(GameObject))
				field.SetValue(entry, Child(root.transform, field.Name));
			else if (typeof(Component).IsAssignableFrom(field.FieldType))
				field.SetValue(entry, Child(root.transform, field.Name).AddComponent(field.FieldType));
		}
		return entry;
	}

	// The battle screen's level-up popup: its stat rows in ValueState's order (missile, turret,
	// HP) and its buttons.
	static void LevelUpParts(LevelUpPopupUI popup)
	{
		foreach (string name in new[] { "Missile", "Turret", "HP" })
			popup.m_ValueLabel.Add(Entry<LevelUpPopupUI.Capacityvalue>(popup, name));
		Button(popup, "ConfirmButton", "PushconfirmButton");
		Tap(popup.BragButton, popup.gameObject, "PushBragButton");
	}

	// The reward popup's boxes and confirm buttons (MainUI's, and the battle screen's own).
	static void RewardTaps(Component script)
	{
		RewardUI reward = (RewardUI)script;
		Tap(reward.OneBoxButton1, reward.gameObject, "TabOneBoxImage");
		Tap(reward.ThreeBoxButton1, reward.gameObject, "TabThreeBoxImage1");
		Tap(reward.ThreeBoxButton2, reward.gameObject, "TabThreeBoxImage2");
		Tap(reward.ThreeBoxButton3, reward.gameObject, "TabThreeBoxImage3");
		Tap(reward.OneBoxConfirmButton, reward.gameObject, "Hide");
		Tap(reward.ThreeBoxConfirmButton, reward.gameObject, "Hide");
	}
}

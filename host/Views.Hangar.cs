// The hangar job's views: the fighter and turret hangars of GameScene (their windows, rank tabs,
// see-all button, attribute rows, button sets, skin panel and upgrade rows), the list row, the
// display models and effects of the hangar's stages, the enchant window, the pilot card's
// animation popup and the matching screen's equip popup.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Views
{
	static partial void RegisterHangar()
	{
		Prefab("HangarListViewItem", typeof(HangarListViewItem), script =>
		{
			HangarListViewItem row = (HangarListViewItem)script;
			Tap(row.ItemButton, row.gameObject, "PushItem");
		});
		// The display models that the tables' display names and the stages' defaults name, and the
		// stages' effects.
		Models(typeof(DisplayAircraft), "fighter_trainer_d", "fighter_falcon_d", "skin_desert_d", "fighter_01_a_display");
		Models(typeof(DisplayMachingun), "turret_mg_d", "turret_tc_d", "gun_01_display");
		Models(null, "FX_p_UiAirUp_001", "aircraft_Upgrade", "turretFX_Upgrade");
		// A skin's enchant (a skin received again), and a pilot card's animations and card.
		Popup<EnchantWindowUI>("EnchantWindowUI", enchant => enchant.BackBoardTexture, "PushWindow", "CancelButton", "PushCancelButton");
		Popup<PilotCardAnimationPopUpUI>("PilotCardAnimationPopUpUI", popup => popup.SkipButton, "PushSkipButton", "NextButton", "PushNextButton");
		Models(typeof(AnimationCallbackEffect), "PilotCardAni_New", "PilotCardAni_LevelUp", "PilotCardAni_Enchant");
		Prefab("PilotCard", typeof(PilotCard));
	}

	// A popup whose field's object (tapped) sends tapFunction, and whose button sends
	// buttonFunction.
	static void Popup<T>(string name, Func<T, GameObject> tapped, string tapFunction, string button, string buttonFunction) where T : Component
	{
		Prefab(name, typeof(T), script =>
		{
			Tap(tapped((T)script), script.gameObject, tapFunction);
			Button(script, button, buttonFunction);
		});
	}

	static partial void SceneHangar(SceneBuilder scene)
	{
		MainUI mainUI = (MainUI)scene.Get(typeof(MainUI));
		// Each hangar is a screen of its own, with its own window.
		UnityEngine.Object.Destroy(scene.Get(typeof(Hangar)).gameObject);
		mainUI.HangarFighterUI = HangarScreen(mainUI, "HangarFighterUI", HangarWindow.HangarWindowType.Fighter, "UpgradeHP", "UpgradeMov");
		mainUI.HangarTurretUI = HangarScreen(mainUI, "HangarTurretUI", HangarWindow.HangarWindowType.Turret, "UpgradeTDM", "UpgradeCDG");
		// The matching screen's equip popup, under the panel that shows and hides it: a slot for
		// each battle item's and missile's ItemSlot, each tapped to equip or release its item; the
		// buttons that release the items, the missile, and close it. The screen's retreat of a
		// single battle shows with its button back.
		MatchingUI matching = (MatchingUI)scene.Get(typeof(MatchingUI));
		EquipItemUI equip = matching.EquipItemUIPopUP;
		equip.transform.parent = matching.EquipPopup.transform;
		for (int slot = 1; slot <= 4; slot++)
		{
			if (slot <= 2)
				equip.m_EquipItem.Add(EquipSlot(scene, equip, "EquipItem" + slot));
			equip.m_EquipMissile.Add(EquipSlot(scene, equip, "EquipMissile" + slot));
		}
		Buttons(equip, "ReleaseItem", "ReleaseMissile");
		Buttons(matching.EquipPopup.transform, matching.gameObject, "EquipPopupHide");
		Buttons(matching.GoMainButton.transform, matching.gameObject, "SingleRetreatButton");
		scene.Wire();
		foreach (ShopItem item in equip.m_EquipItem.Concat(equip.m_EquipMissile))
		{
			item.ParentShopWindow = null;
			item.ParentShopMissileWindow = null;
			item.ParentShopContributionWindow = null;
		}
	}

	static ShopItem EquipSlot(SceneBuilder scene, EquipItemUI equip, string name)
	{
		ShopItem item = (ShopItem)scene.AddChild(equip, typeof(ShopItem), name);
		item.gameObject.AddComponent<BoxCollider>();
		item.gameObject.AddComponent<UIButton>();
		return item;
	}

	// A hangar under owner: its window's rank tabs (one per rank) and see-all button, attribute
	// rows, buy and equip buttons (gold, medal, equipped, equip, sale), skin panel and arrows, and
	// the upgrade window's two rows sending upgrades.
	static Hangar HangarScreen(Component owner, string name, HangarWindow.HangarWindowType type, params string[] upgrades)
	{
		GameObject root = Child(owner, name);
		root.SetActive(false);
		SceneBuilder builder = new SceneBuilder(root);
		Hangar hangar = (Hangar)builder.Add(typeof(Hangar));
		builder.Wire();
		HangarWindow window = hangar.CurrHangarWindow;
		window.CurrHangarWindowType = type;
		foreach (HangarTabButton.RankTAG rank in Enum.GetValues(typeof(HangarTabButton.RankTAG)))
		{
			HangarTabButton tab = (HangarTabButton)builder.AddChild(window, typeof(HangarTabButton), "Tab" + rank);
			tab.gameObject.AddComponent<BoxCollider>();
			tab.Button = tab.gameObject.AddComponent<UIButton>();
			tab.CurrRankTap = rank;
			tab.CurrHangarWindowType = (HangarTabButton.HangarWindowType)type;
			tab.ParentHangarWindow = window;
			window.HangarTabButtonList.Add(tab);
		}
		builder.Wire();
		for (int i = 0; i < 4; i++)
			window.AttributeObjectList.Add(Parts<HangarWindow.AttributeObject>(window, "Attribute" + i));
		foreach (string button in new[] { "GoldBuy", "MedalBuy", "Equipped", "Equip", "Sale" })
		{
			HangarWindow.ButtonObject set = Parts<HangarWindow.ButtonObject>(window.ButtonSetObject.transform, button);
			set.Button.name = button + "Button";
			Tap(set.Button, window.gameObject, "Pushbutton");
			window.ButtonSet.Add(set);
		}
		Tap(window.UpgradeButton, window.gameObject, "ShowUpgradePanel");
		Tap(window.AllSeeButton, window.gameObject, "PushAllSee");
		window.mSkinStateInfoObjectClass = Parts<SkinStateInfo>(window, "SkinState");
		Button(window.ArrowButtonObject.transform, "LeftArrowButton", window.gameObject, "PushLeftArrowButton");
		Button(window.ArrowButtonObject.transform, "RightArrowButton", window.gameObject, "PushRightArrowButton");
		foreach (string upgrade in upgrades)
		{
			Attribute row = Parts<Attribute>(window.UpgradeWindow, upgrade + "Row");
			row.UpgradeButton.name = upgrade + "Button";
			Tap(row.UpgradeButton, window.UpgradeWindow.gameObject, upgrade);
			window.UpgradeWindow.AttributeSet.Add(row);
		}
		return hangar;
	}

	// A [Serializable] part of owner's (a row, a button set) under an object named name: its first
	// object field is that object, its other objects and widgets are children named after their
	// fields (a button with its collider).
	static T Parts<T>(Component owner, string name) where T : new()
	{
		T parts = new T();
		GameObject root = Child(owner, name);
		bool first = true;
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (field.FieldType == typeof(GameObject))
				field.SetValue(parts, first ? root : Child(root.transform, field.Name));
			else if (typeof(Component).IsAssignableFrom(field.FieldType))
			{
				GameObject child = Child(root.transform, field.Name);
				if (field.FieldType == typeof(UIButton))
					child.AddComponent<BoxCollider>();
				field.SetValue(parts, child.AddComponent(field.FieldType));
			}
			first &= field.FieldType != typeof(GameObject);
		}
		return parts;
	}
}

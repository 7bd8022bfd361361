// The missions job's views: the stage screen's parts (MissionStageUI: its air fields, the marker's
// clips, the hidden stage popup, its close button), the map tile (MissionStageMap), the map tab
// (MissionStageTab), a stage's row (MissionStageListItem) and the choice of the stage's fighters
// (FighterEquipmentUI and its row FighterEquipmentListItem).
using System.Reflection;
using UnityEngine;

public static partial class Views
{
	// The stage markers of a map's air field, one for each stage of the map.
	const int StagesOfAMap = 5;

	static partial void RegisterMissions()
	{
		Prefab("MissionStageMap", typeof(MissionStageMap), script =>
		{
			MissionStageMap map = (MissionStageMap)script;
			Tap(map.Button, map.gameObject, "SelectMap");
		});
		// The tab takes taps on its own collider, which the code turns off for a closed map.
		Prefab("MissionStageTab", typeof(MissionStageTabUI), script =>
		{
			MissionStageTabUI tab = (MissionStageTabUI)script;
			tab.boxCollider = tab.gameObject.AddComponent<BoxCollider>();
		});
		Prefab("MissionStageListItem", typeof(MissionStageListItem), script =>
		{
			MissionStageListItem row = (MissionStageListItem)script;
			Parts(Group(row, "Stage"), row.m_kStageListItem);
			Tap(row.m_kStageListItem.EnterBtn, row.gameObject, "EntryStage");
			Parts(Group(row, "HiddenStage"), row.m_kHiddenStageListItem);
			Tap(row.m_kHiddenStageListItem.StageObject, row.gameObject, "ShowHiddenStagePopup");
		});
		Prefab("FighterEquipmentUI", typeof(FighterEquipmentUI), script =>
		{
			FighterEquipmentUI equipment = (FighterEquipmentUI)script;
			for (int i = 0; i < 3; i++)
			{
				equipment.FighterSlot[i] = Child(equipment, "FighterSlot" + i).AddComponent<UISprite>();
				equipment.Lock[i] = Child(equipment, "Lock" + i).AddComponent<UISprite>();
				equipment.FighterSlotSelectionBtn[i] = Child(equipment.FighterSlotSelectionPopup, "FighterSlotSelectionBtn" + i).AddComponent<UIButton>();
				equipment.FighterSlotSelectionName[i] = Child(equipment.FighterSlotSelectionBtn[i], "FighterSlotSelectionName").AddComponent<UILabel>();
				Tap(equipment.FighterSlotSelectionBtn[i], equipment.gameObject, "SelectFighterSlot" + i);
			}
			equipment.FighterSlotSelectionPopup.gameObject.SetActive(false);
			equipment.SkinSelectionPopup.gameObject.SetActive(false);
			Tap(equipment.OKBtn, equipment.gameObject, "ConfirmEquipFighter");
			Tap(equipment.CancleBtn, equipment.gameObject, "CancleEquipFighter");
		});
		Prefab("FighterEquipmentListItem", typeof(FighterEquipmentListItem), script =>
		{
			script.gameObject.AddComponent<BoxCollider>();
			script.gameObject.AddComponent<UIButton>();
		});
	}

	static partial void SceneMissions(SceneBuilder scene)
	{
		MissionStageUI stages = (MissionStageUI)scene.Get(typeof(MissionStageUI));
		for (int field = 1; field <= 3; field++)
		{
			GameObject airField = Child(stages, "AirField" + field);
			for (int stage = 1; stage <= StagesOfAMap; stage++)
				Child(airField.transform, "Stage" + stage).AddComponent<UISprite>();
			stages.AirFieldsList.Add(airField);
		}
		for (int map = 1; map <= 3; map++)
			stages.aniMarker.AddClip(new AnimationClip(), "UI_MissionStage_Map" + map + "_User");
		stages.HiddenStageOpenEffect.AddComponent<ParticleSystem>();
		MissionStageUI.HiddenStagePopup popup = stages.m_kHiddenStagePopup;
		popup.Popup = Child(stages, "HiddenStagePopup").AddComponent<UIPanel>();
		popup.Popup.gameObject.SetActive(false);
		Parts(popup.Popup, popup);
		Tap(popup.BattleBtn, stages.gameObject, "EntryHiddenStage");
		Button(popup.Popup, "CloseButton", stages.gameObject, "HideHiddenStagePopup");
		Button(stages, "CloseButton", "CloseMissionStageUI");
	}

	// A hidden object under row that holds one of its groups of parts.
	static Component Group(Component row, string name)
	{
		GameObject group = Child(row, name);
		group.SetActive(false);
		return group.transform;
	}

	// The blank parts of a [Serializable] group of fields (a row's stage, a popup), under owner;
	// the group's StageObject is owner's object.
	static void Parts(Component owner, object parts)
	{
		foreach (FieldInfo field in parts.GetType().GetFields())
		{
			if (field.GetValue(parts) as Object != null)
				continue;
			if (field.FieldType == typeof(GameObject))
				field.SetValue(parts, field.Name == "StageObject" ? owner.gameObject : Child(owner, field.Name));
			else
				field.SetValue(parts, Child(owner, field.Name).AddComponent(field.FieldType));
		}
	}
}

// The battle job's views: the battle screen (BattleUI) and what it instantiates (the NPC list's
// row, the damage label, the boss turret's HP bar), the aircraft of the "Fighter" bundle (AirCraft,
// its guns and its missile launcher), the turrets of the "Weapon" bundle (Machinegun, its gun fires
// and lock-on box), the bullets and missiles, the effects and skyboxes; in GameScene, the buttons
// of the game mode list and of the matching screen. An aircraft, bullet or missile is a body (a
// Rigidbody with its collider), tagged as the code tells the sides apart.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public static partial class Views
{
	static partial void RegisterBattle()
	{
		Prefab("BattleUI", typeof(BattleUI), script =>
		{
			BattleUI battle = (BattleUI)script;
			// The screen's own popups, which it holds beside MainUI's.
			battle.ServerCommunicationUI = (CommunicationUI)Part(battle, typeof(CommunicationUI), "ServerCommunicationUI");
			battle.BattlePopupUI = (PopupUI)Part(battle, typeof(PopupUI), "BattlePopupUI");
			PopupParts(battle.BattlePopupUI);
			battle.RewardPopupUI = (RewardUI)Part(battle, typeof(RewardUI), "RewardPopupUI");
			RewardTaps(battle.RewardPopupUI);
			LevelUpParts(battle.LevelUpPopupUI);
			battle.ToastUI = (ToastUI)Part(battle, typeof(ToastUI), "ToastUI");
			battle.PilotCardAniUI = (PilotCardAnimationPopUpUI)Part(battle, typeof(PilotCardAnimationPopUpUI), "PilotCardAniUI");
			// The final board's label sets and score boards, one of each kind, each in its own object,
			// which the board shows for the battle's kind.
			Transform board = battle.FinalBattleResultUI.transform;
			foreach (BattleUI.VicType type in Enum.GetValues(typeof(BattleUI.VicType)))
			{
				GameObject set = Child(board, "VicLabelSet" + type);
				BattleUI.VicLabelSet labels = Fill(set.transform, new BattleUI.VicLabelSet { VicType = type, VicLabelSetObject = set });
				// Only the set shown when a streak may be revived tells of the revival.
				if (type != BattleUI.VicType.NotifyRevivalAble)
				{
					UnityEngine.Object.DestroyImmediate(labels.RevivalAbleLabel.gameObject);
					labels.RevivalAbleLabel = null;
				}
				battle.FinalBattleResultVicLabelSet.Add(labels);
			}
			foreach (BattleUI.FinalResultType type in Enum.GetValues(typeof(BattleUI.FinalResultType)))
			{
				GameObject score = Child(board, "FinalResultScore" + type);
				battle.FinalResultScoreList.Add(Fill(score.transform, new BattleUI.FinalResultScore { FinalResultType = type, FinalResultScoreObject = score }));
			}
			foreach (FieldInfo field in typeof(BattleUI).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (field.FieldType.IsNested && field.FieldType.IsDefined(typeof(SerializableAttribute), false) && field.GetValue(battle) != null)
					Fill(battle, field.GetValue(battle));
			// The heat gauge cools in its set, a part of the screen that runs.
			battle.HeatGaugeBarUI.transform.parent = battle.HeatGaugeSet.transform;
			battle.HeatGaugeBarUI.gameObject.SetActive(true);
			// The gauges' bars.
			foreach (UISlider slider in battle.GetComponentsInChildren<UISlider>(true))
				if (slider.foreground == null)
					slider.foreground = Child(slider, "Foreground").AddComponent<UISprite>().transform;
			// The missile buttons' target is the player's missile launcher, set as the battle starts.
			Tap(battle.SpecialMissileButtonUI, battle.gameObject, "LaunchSpecialMissile");
			Tap(battle.DefaultMissileButtonUI, battle.gameObject, "LaunchDefaultMissile");
			Tap(battle.DodgeButtonUI, battle.gameObject, "OnDodgeButton");
			Tap(battle.Item1ButtonUI, battle.gameObject, "UseItem1");
			Tap(battle.Item2ButtonUI, battle.gameObject, "UseItem2");
			Tap(battle.PauseButtonUI, battle.gameObject, "PauseInBattle");
			Button(battle.BattelResultUI.transform, "ShowFinalResultButton", battle.gameObject, "PushShowFinalResultButon");
			Tap(battle.FinalOKButton, battle.gameObject, "PushConfirmStageButton");
			Tap(battle.RevengeButton, battle.gameObject, "RevengeBattleTry");
			Tap(battle.ShopButton, battle.gameObject, "PushShopButtonButton");
			Tap(battle.MissionStageButton, battle.gameObject, "PushMissionStageButton");
			Tap(battle.StageResultConfirmButton, battle.gameObject, "PushConfirmStageButton");
			Tap(battle.BossBattleConfirmBattle, battle.gameObject, "PushBossBattleConfirmBattle");
			Tap(battle.BragButton, battle.gameObject, "PushBragButton");
			Tap(battle.AcceptRevengeButton, battle.gameObject, "PushAcceptRevengeButton");
			Tap(battle.DeniedRevengeButton, battle.gameObject, "PushDeniedRevengeButton");
			// The panels that the code shows and hides, each with its parts: the result screen, its gains
			// (shown a while after), the winner's message and an appointed battle's result; the stage
			// result; the final board (its stage button shown on a mission stage's board only, its
			// revival button in the label set of a streak that may be revived) and its continue's
			// revival popup; the defeat's and the league rank's popups before the board, the boss's
			// popup in its place; the rematch offer; the end's message.
			Panel(battle.DisplyGainResultObject, battle.ResultTitleUI, battle.GoldLabelUI, battle.XPLabelUI, battle.MissionResultGetGold, battle.MissionResultGetXp);
			Panel(battle.EnemyVictoryMessage, battle.EnemyVictoryMessageNickName, battle.EnemyVictoryMessageProfileImage, battle.EnemyVictoryMessageLabel);
			BattleUI.AppointBattleResultClass appoint = battle.AppointBattleResult;
			Panel(appoint.AppointBattleObject, appoint.AppointBattleNameLabel, appoint.AppointBattleTextLabel, appoint.AppointBattleFriendshipLabel);
			Buttons(appoint.AppointBattleObject.transform, battle.gameObject, "PushAppointBattleConfirmButton");
			Panel(battle.BattelResultUI, battle.DisplyGainResultObject.transform, battle.EnemyVictoryMessage.transform, battle.BossBattleConfirmBattle, appoint.AppointBattleObject.transform);
			Panel(battle.StageResultUI, battle.StageResultConfirmButton, battle.AccumulationMissileDamageLabel, battle.AccumulationTurretDamageLabel, battle.StageResultBestScoreLabel,
				battle.StageResultLevelPointLabel, battle.StageResultPlayerLevelLabel, battle.StageResultPlayerNameLabel, battle.StageResultTotalPointLabel, battle.StageResultStagePointLabel);
			Panel(battle.FinalBattleResultUI, battle.FinalOKButton, battle.RevengeButton, battle.BragButton.transform, battle.BragButtonLabel, battle.ShopButton, battle.MissionStageButton,
				battle.FinalResultUserGold, battle.FinalResultLeagueTitle);
			battle.MissionStageButton.gameObject.SetActive(false);
			Buttons(battle.FinalBattleResultUI.transform, battle.gameObject, "PushContinueBattle");
			Buttons(battle.FinalBattleResultVicLabelSet[(int)BattleUI.VicType.NotifyRevivalAble].VicLabelSetObject.transform, battle.gameObject, "RebirthVicCount");
			Buttons(battle.BattleRebirthPopup, "PushGoldButton", "PushMedalButton", "PushCancelButton");
			Panel(battle.DefeatPopUpObject, battle.f_DefeatPopUpTitle, battle.f_DefeatPopUpLabel, battle.i_DefeatPopUpTitle, battle.i_DefeatPopUpLabel, battle.w_DefeatPopUpTitle, battle.w_DefeatPopUpLabel);
			Buttons(battle.DefeatPopUpObject.transform, battle.gameObject, "PushLinkHangarAircraftUI", "PushLinkHangarTurretUI", "PushHowtoStrongCancelButton");
			BattleUI.LeagueRankChgPopup rank = battle.RankChgPopup;
			Panel(rank.PopupObject, rank.ProfileTexture, rank.Score, rank.Nickname, rank.Rank, rank.Ment, rank.Title, rank.Background);
			Buttons(rank.PopupObject.transform, battle.gameObject, "PushConfirmLeagueRankChange");
			Panel(battle.BossPopUpUI, battle.BossTextureImage, battle.BossChracterImageTexture, battle.BossNameLabel, battle.BossDecriptionLabel, battle.BossPopupGoldLabel);
			Buttons(battle.BossPopUpUI.transform, battle.gameObject, "PushVSBossButton", "PushBossRetreatButton");
			Panel(battle.RevengeProposalBanner, battle.AcceptRevengeButton, battle.DeniedRevengeButton, battle.RevengeProposalLabel, battle.WaitingRevengesprite);
			Panel(battle.GameEndProcessingObject, battle.GameEndProcessingLabel, battle.GameEndProcessingsprite);
		});
		Prefab("BattleFighterItem", typeof(BattleFighterItem));
		Prefab("DamageLabel", typeof(UILabel));
		Models(null, "EnemyTurretHPBarSet");

		// The aircraft: the names the tables give, and the code's fallbacks.
		foreach (string name in new[] { "fighter_01_a_player", "fighter_trainer_p", "fighter_falcon_p", "skin_desert_p" })
			Prefab(name, typeof(AirCraft), script => Aircraft((AirCraft)script, "Player"));
		foreach (string name in new[] { "fighter_01_a_enemy", "fighter_trainer", "fighter_falcon", "skin_desert" })
			Prefab(name, typeof(AirCraft), script => Aircraft((AirCraft)script, "Enemy"));
		// The player's turrets.
		foreach (string name in new[] { "gun_01", "turret_mg_p", "turret_tc_p" })
			Prefab(name, typeof(Machinegun), script => Turret((Machinegun)script, false));
		foreach (string name in new[] { "PlayerBullet_LV001", "Bullet_LV001", "Bullet_LV001_profile" })
			Prefab(name, typeof(BulletMove), script => Body(script, "Bullet", 0.5f));
		foreach (string name in new[] { "EnemyBullet_LV001", "EnemyBullet_LV001_profile", "bullet_mg", "bullet_tc" })
			Prefab(name, typeof(BulletMove), script => Body(script, "EnemyBullet", 0.5f));
		foreach (string name in new[] { "PlayerMissile_01_a", "missile_rocket_p", "missile_homing_p" })
			Prefab(name, typeof(MissileMove), script => Body(script, "Missile", 1f));
		foreach (string name in new[] { "EnemyMissile_01_a", "missile_rocket", "missile_homing" })
			Prefab(name, typeof(MissileMove), script => Body(script, "EnemyMissile", 1f));
		Models(null, "aircraft_explosion", "missile_bomb", "missile_smoke", "FX_P_BirdHit_001", "missile_shield", "turret_shield",
			"turret_damage_enchant", "missile_damage_enchant", "turret_cri_poss_enchant", "missile_cri_poss_enchant", "Booster_self",
			"Booster_enemy", "oil_Hit_Enemy", "Black_Cloud", "Weapon_Cooling", "Weapon_Strength", "FX_P_BossFlame_001", "missile_Grade_01",
			"missile_Grade_02", "Aircraft_Dodge", "Spark_base", "Spark_critical", "hit_mg", "hit_tc");
		foreach (string name in new[] { "Bullet_Material_LV001", "Bullet_Material_LV002", "Bullet_Material_LV003", "Bullet_Material_LV004", "Bullet_Material_LV005", "Skybox_Day" })
			Engine.RegisterResource(name, () => new Material((Shader)null) { name = name });
		Art<Cubemap>("Skybox_Day_Diffuse", "Skybox_Day_Specular");
	}

	static partial void SceneBattle(SceneBuilder scene)
	{
		// The list items' widgets first.
		scene.Wire();
		foreach (GameModeListItem item in ((GameModeUI)scene.Get(typeof(GameModeUI))).GameModeList)
			Tap(item.BattleButton, item.gameObject, "PushBattleButton");
		MatchingUI matching = (MatchingUI)scene.Get(typeof(MatchingUI));
		Tap(matching.ReadyForBattleButton, matching.gameObject, "GameControlUI_ReadyButton");
		Tap(matching.RetreatForBattleButton, matching.gameObject, "RetreatButton");
		Tap(matching.GoMainButton, matching.gameObject, "CloseSingle");
		// Each matching mode's parts stand in its display group, which Show and Hide switch.
		foreach (MatchingMode mode in matching.MatchingInfoList)
		{
			Transform group = mode.DisplayMatchingInfoObject.transform;
			for (int i = mode.transform.childCount - 1; i >= 0; i--)
				if (mode.transform.GetChild(i) != group)
					mode.transform.GetChild(i).parent = group;
			group.gameObject.SetActive(false);
		}
		GameManager game = (GameManager)scene.Get(typeof(GameManager));
		// The pool of bullets runs in the scene; one sky.
		game.BulletManager.gameObject.SetActive(true);
		// The two rigs fly: the dodger turns at random, the chaser follows it.
		game.DodgerController = game.Dodger.AddComponent<DodgerControl>();
		game.ChaserController = game.Chaser.AddComponent<ChaserController>();
		game.ChaserController.Target = game.Dodger;
		GameManager.EnvironmentSetting sky = new GameManager.EnvironmentSetting();
		sky.SkyboxMaterialName = "Skybox_Day";
		sky.SkyboxDiffCubeMapName = "Skybox_Day_Diffuse";
		sky.SkyboxSpecCubeMapName = "Skybox_Day_Specular";
		game.EnvironmentSettings.Add(sky);
	}

	// A fighter: its body (16 deep, so a bullet's step does not pass it by), the guns its role
	// fires (front as chaser, back as dodger) and its missile launcher.
	static void Aircraft(AirCraft aircraft, string tag)
	{
		aircraft.gameObject.tag = tag;
		BoxCollider body = aircraft.gameObject.AddComponent<BoxCollider>();
		body.size = new Vector3(8f, 4f, 16f);
		aircraft.gameObject.AddComponent<Rigidbody>();
		foreach (GameObject gun in new[] { aircraft.FrontLeftGun, aircraft.FrontRightGun, aircraft.BackLeftGun, aircraft.BackRightGun })
			Turret((Machinegun)Part(gun.transform, typeof(Machinegun), null), true);
		aircraft.MissileLauncher.AddComponent<MissileLauncher>();
		aircraft.HitEffect.AddComponent<ParticleSystem>();
	}

	// A turret: its left and right gun fires, each its own; the player's has its camera and, under
	// it, its lock-on box reaching ahead.
	static void Turret(Machinegun turret, bool enemy)
	{
		turret.LeftGunFire = (GunFire)Part(turret, typeof(GunFire), "LeftGunFire");
		turret.RightGunFire = (GunFire)Part(turret, typeof(GunFire), "RightGunFire");
		turret.LeftGunFire.IsEnemyGunFire = turret.RightGunFire.IsEnemyGunFire = enemy;
		if (enemy)
			return;
		// The player's view: its camera, turned by the aim, holds the hit effect and the lock-on box.
		GameObject camera = Child(turret, "Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<UserAimController>();
		turret.HitEffect.transform.parent = camera.transform;
		turret.HitEffect.AddComponent<ParticleSystem>();
		turret.LockOnBox.transform.parent = camera.transform;
		((LockOnBox)Part(turret.LockOnBox.transform, typeof(LockOnBox), null)).LockOnAim.AddComponent<MeshRenderer>();
		BoxCollider box = turret.LockOnBox.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 0f, 50f);
		box.size = new Vector3(4f, 4f, 100f);
	}

	// A panel that the code shows and hides, with the parts that stand under it; hidden until the
	// code shows it, as the scene holds it.
	static void Panel(GameObject panel, params Component[] parts)
	{
		foreach (Component part in parts)
			part.transform.parent = panel.transform;
		panel.SetActive(false);
	}

	// A bullet or missile: a body of the given radius, tagged for its side.
	static void Body(Component script, string tag, float radius)
	{
		script.gameObject.tag = tag;
		script.gameObject.AddComponent<CapsuleCollider>().radius = radius;
		script.gameObject.AddComponent<Rigidbody>();
	}

	// A script of type on a child named name of owner (on owner's object itself if no name), its
	// fields set up as a prefab's are.
	static Component Part(Component owner, Type type, string name)
	{
		GameObject go = name == null ? owner.gameObject : Child(owner, name);
		SceneBuilder builder = new SceneBuilder(go);
		Component part = builder.Add(type);
		builder.Wire();
		return part;
	}

	// The widgets of a [Serializable] part of owner's script: each of its empty widget and object
	// fields gets a child of owner, each empty entry of its arrays too.
	static T Fill<T>(Component owner, T part)
	{
		foreach (FieldInfo field in part.GetType().GetFields())
		{
			Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			if (!typeof(UnityEngine.Object).IsAssignableFrom(type))
				continue;
			if (field.FieldType.IsArray)
			{
				IList entries = (IList)field.GetValue(part);
				for (int i = 0; entries != null && i < entries.Count; i++)
					if (entries[i] == null)
						entries[i] = Widget(owner, field.Name + i, type);
			}
			else if ((UnityEngine.Object)field.GetValue(part) == null)
				field.SetValue(part, Widget(owner, field.Name, type));
		}
		return part;
	}

	static UnityEngine.Object Widget(Component owner, string name, Type type)
	{
		GameObject go = Child(owner, name);
		return type == typeof(GameObject) ? (UnityEngine.Object)go : go.AddComponent(type);
	}
}

/*
 * Builds and tears down the player's and the enemy's battle aircraft inside GameManager.
 * SetupPlayerAircraft checks the requested fighter and turret against DataTable and the player
 * inventory. It then adds enchant items and skin bonuses to compute HP, turret and missile damage,
 * handling, heat and dodge values, and instantiates the turret and fighter prefabs under Chaser or
 * Dodger, wiring them to BattleUI, the lock-on box and the missile launcher. The enemy aircraft
 * script receives the player's bullet damage and hit effect names during this setup. The Clear
 * methods drop cached references before destroying objects, and the Change methods rebuild one
 * side mid-battle in single-player mode, while ChangeNPC swaps opponent data and only reserves the
 * enemy aircraft change.
 */
using System;
using Nettention.Proud;
using LitJson;
using UnityEngine;

public partial class GameManager : GameEventDelegate
{
    #region SETUP_PLAYER_AIRCRAFT_AND_ENEMY_AIRCRAFT
    /// <summary>
    /// Builds the player's aircraft for one side: isChaser picks the parent (Chaser or Dodger) and
    /// the target, while aircraftID and machinegunID are requests checked against the tables and
    /// inventory before use. It writes many GameManager fields (PlayerMovement, heat gauge values,
    /// DefaultDodgePossibility and the Player* references), so code that reads them must run after
    /// it.
    /// </summary>
    private void SetupPlayerAircraft(bool isChaser, int aircraftID, int machinegunID)
    {
        LogManager.ShowLog("SetupPlayerAircraft");

        // The debug text is built only when EnableGameMessage is set, and it reports the requested
        // IDs before the fallbacks below replace them.
        if (EnableGameMessage)
        {
            GameMessage += "SetupPlayerAircraft( ";
			if (isChaser)
				GameMessage += "Chaser, FighterID: ";
			else
				GameMessage += "Dodger, FighterID: ";
            GameMessage += aircraftID.ToString();
            GameMessage += ", TurretID: ";
            GameMessage += machinegunID.ToString();
            GameMessage += ", MissileID: ";
            GameMessage += PlayerInfomation.Instance.EquipItem4.ToString();
            GameMessage += " )\n";
        }

        // A fighter ID missing from either the fighter table or the inventory is replaced by the
        // equipped aircraft, so every later lookup by aircraftID uses that one.
        if ((!DataTable.Instance.m_mapItemFighter.ContainsKey(aircraftID)) || (!PlayerInfomation.Instance.Inven.ContainsKey(aircraftID)))
            aircraftID = PlayerInfomation.Instance.EquipAircraft;

        // The turret request works the other way round: a valid, owned machinegunID overwrites
        // EquipTurret, otherwise EquipTurret is kept, and all turret stats below read EquipTurret
        // rather than machinegunID.
        if ((DataTable.Instance.m_mapTurretData.ContainsKey(machinegunID)) && (PlayerInfomation.Instance.Inven.ContainsKey(machinegunID)))
            PlayerInfomation.Instance.EquipTurret = machinegunID;

        EquipItemCheck();
        DisplayLog("Get Player Infos.");

        CItemFighter cItemFighter = null;
        cItemFighter = DataTable.Instance.m_mapItemFighter[aircraftID];
        CItemTurret cItemTurret = DataTable.Instance.m_mapTurretData[PlayerInfomation.Instance.EquipTurret];
        LogManager.ShowLogWarning("PlayerInfomation.Instance.EquipItem4 : " + PlayerInfomation.Instance.EquipItem4);
        // An EquipItem4 below 5000000 is raised to 5000000 before the missile table and inventory
        // are indexed with it; the special missile count below treats that ID as carrying zero
        // missiles.
        if (PlayerInfomation.Instance.EquipItem4 < 5000000)
            PlayerInfomation.Instance.EquipItem4 = 5000000;
        CItemMissile cItemMissile = DataTable.Instance.m_mapItemMissile[PlayerInfomation.Instance.EquipItem4];
        CItemPilot cItemPilot = DataTable.Instance.m_mapPilotData[PlayerInfomation.Instance.EquipPilot];
        CGunman cGunman = DataTable.Instance.m_mapGunman[PlayerInfomation.Instance.Level];

        // These inventory entries supply the per-item upgrade levels (HPLevel, TDDMGLevel,
        // MOVLevel, CDGLevel and so on) that scale the table base values.
        Invenitem fighterInventoryItem = PlayerInfomation.Instance.Inven[aircraftID];
        Invenitem turretInventoryItem = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipTurret];
        Invenitem missileInventoryItem = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipItem4];
        Invenitem pilotInventoryItem = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipPilot];

        // On a failed gunman checksum the battle result is requested and the keep-hole time is
        // sent with its last flag set, and setup still continues afterwards.
        if (DataTable.Instance.IsValidCheckSumForGunman(cGunman))
        {
            if (EnableGameMessage)
                GameMessage += "IsValidCheckSumForGunman() -> Valid!\n";
        }
        else
        {
            if (EnableGameMessage)
				GameMessage += "IsValidCheckSumForGunman() -> Not Valid!\n";

            NetworkManager.Instance.RequestBattleResult(false,false,true);
            ServerManager.Instance.SendOnKeepHoleMissingTime(SocialManager.Instance.LocalUserInfo.UserUniqueID, 0f,0f,true);
        }

        #region Player Enchant Item(Chaser-use-only)
        // For the bullet item only its presence with a positive amount is recorded, together with
        // the amount, for the buff icon and the state sent to the enemy.
        int ItemID_PlayerBullet = 4000800;
        int BulletAmount = 0;
        HasBulletItem_ = false;
        if (PlayerInfomation.Instance.Inven.ContainsKey(ItemID_PlayerBullet))
        {
            BulletAmount = PlayerInfomation.Instance.Inven[ItemID_PlayerBullet].Amount;
            if (BulletAmount > 0)
            {
                CItemInnerShop cItemInnerShop_PlayerBullet = DataTable.Instance.m_mapItemInnerShop[ItemID_PlayerBullet];
                HasBulletItem_ = true;
            }
        }

        // 4000400 + status item  => Player Aircraft Enchant
        // 4000500 + status item => Player Tururet Enchant
        int ItemID_CheckPlayerAircraftEnchant = 4000400;
        float EffectEnchantPlayerAircraft = 1.0f;
        HasFighterEnchantItem_ = false;
        // The aircraft multiplier is FMaxHpUp percent plus a thousandth of the skin's HpItemPct;
        // e.g. FMaxHpUp 120 and HpItemPct 50 give 1.2 + 0.05 = 1.25. Without the item it stays 1.0
        // and the skin ratio is not added.
        if ((PlayerInfomation.Instance.Inven.ContainsKey(ItemID_CheckPlayerAircraftEnchant)) && (PlayerInfomation.Instance.Inven[ItemID_CheckPlayerAircraftEnchant].Amount > 0))
        {
            CItemInnerShop cItemInnerShop_EnchantPlayerAircraft = DataTable.Instance.m_mapItemInnerShop[ItemID_CheckPlayerAircraftEnchant];
            EffectEnchantPlayerAircraft = 0.01f * (float)cItemInnerShop_EnchantPlayerAircraft.FMaxHpUp;

            // Apply SkinMaxHpRatio
            if ((Instance.PlayerEquipSkinLevelData != null) &&
                (PlayerEquipSkinLevelData.HpItemPct > 0))
            {
                EffectEnchantPlayerAircraft += (0.001f * (float)PlayerEquipSkinLevelData.HpItemPct);
            }
            HasFighterEnchantItem_ = true;

            // Each applied enchant is recorded by its item ID as a string in UsedItemList.
            UsedItemList.Add(ItemID_CheckPlayerAircraftEnchant.ToString());
        }

        int ItemID_CheckPlayerTurretEnchant = 4200001;
        float EffectEnchantPlayerTurret = 1.0f;
        HasTurretEnchantItem_ = false;

        ////// Check 4200001 Turret Enchant Item (by ContributionPoint) ///////
        if ((!PlayerInfomation.Instance.Inven.ContainsKey(ItemID_CheckPlayerTurretEnchant)) || (PlayerInfomation.Instance.Inven[ItemID_CheckPlayerTurretEnchant].Amount <= 0))
        {
            ItemID_CheckPlayerTurretEnchant = 4000500;
            HasPlayerTurretEnchantItemByContributionPoint_ = false;
        }
        else
        {
            HasPlayerTurretEnchantItemByContributionPoint_ = true;
        }


        // The turret multiplier is TMaxDmgUp percent plus a thousandth of the skin's
        // TurretItemPct, applied only when the chosen item has a positive amount;
        // ChangeEnemyAircraft repeats this same calculation.
        if ((PlayerInfomation.Instance.Inven.ContainsKey(ItemID_CheckPlayerTurretEnchant)) && (PlayerInfomation.Instance.Inven[ItemID_CheckPlayerTurretEnchant].Amount > 0))
        {
            CItemInnerShop cItemInnerShop_EnchantPlayerTurret = DataTable.Instance.m_mapItemInnerShop[ItemID_CheckPlayerTurretEnchant];
            EffectEnchantPlayerTurret = 0.01f * (float)cItemInnerShop_EnchantPlayerTurret.TMaxDmgUp;

            // Apply skin turret item ratio
            if ((Instance.PlayerEquipSkinLevelData != null) &&
                (PlayerEquipSkinLevelData.TurretItemPct > 0))
            {
                EffectEnchantPlayerTurret += (0.001f * (float)PlayerEquipSkinLevelData.TurretItemPct);
            }
            HasTurretEnchantItem_ = true;

            UsedItemList.Add(ItemID_CheckPlayerTurretEnchant.ToString());
        }
        #endregion

        DisplayLog("Set Buff Icon.");
        this.BattleUI.ShowPlayerTurretEnchantBuffIcon(HasTurretEnchantItem_);
        this.BattleUI.ShowPlayerFighterEnchantBuffIcon(HasFighterEnchantItem_);
        this.BattleUI.ShowPlayerBulletBuffIcon(HasBulletItem_, BulletAmount);
        DisplayLog(" Notify IsTurretEnchantByContributionPoint to Enemy..");
        // The states are sent only after the turret, fighter and bullet flags have all been set
        // above, so the enemy sees this setup's values.
        NetworkManager.NotifyIsTurretEnchantByContributionPoint(HasPlayerTurretEnchantItemByContributionPoint_);
        DisplayLog(" Notify Buff State to Enemy..");
        NetworkManager.NotifyBuffState(HasTurretEnchantItem_, HasFighterEnchantItem_, HasBulletItem_);

        #region Set Full Parameters for Battle : HP, Velocity, Dmg etc..
        DisplayLog("  Calculate Battle Stats..");
        // A positive diffLevel means the player's level is above the enemy's, and it scales turret
        // and missile damage below.
        int diffLevel = PlayerInfomation.Instance.Level - EnemyLevel;

        // Base HP is gunman HP plus fighter HP plus the per-level gain; e.g. 300 + 1000 + 50 ×
        // level 4 = 1500, and a 1.25 multiplier makes the max 1875 before the skin's flat HpPt is
        // added.
        int assemble_fighter_base_hp = cGunman.Hp + (int)cItemFighter.HP + (int)cItemFighter.HpLvupAdd * fighterInventoryItem.HPLevel;        

        int assemble_fighter_max_hp = (int)(EffectEnchantPlayerAircraft * assemble_fighter_base_hp); ;        

        // Fighter Passive
        if ((Instance.PlayerEquipSkinLevelData != null) &&
           (PlayerEquipSkinLevelData.HpPt > 0))
        {
            assemble_fighter_max_hp += PlayerEquipSkinLevelData.HpPt;
        }

        // Turret damage is (table damage + per-level gain + gunman damage) × TurretDmgScale/1000 ×
        // enchant; e.g. base 200 with scale 1500 and no enchant gives 300.
        int assemble_turret_base_dmg = (int)cItemTurret.TurretDmg + (int)cItemTurret.TDLvUpAdd * turretInventoryItem.TDDMGLevel + cGunman.TurretDmg;
        float assemble_turret_dmg_ratio = 0.001f * (float)cItemTurret.TurretDmgScale;

        int assemble_turret_final_dmg = (int)(EffectEnchantPlayerTurret * assemble_turret_dmg_ratio * assemble_turret_base_dmg);

        int assemble_missile_dmg = cGunman.MissileDmg;

        // The level bonus is sqrt(|diff|) × 5 percent with diff's sign, capped at +30 for the
        // turret, and sqrt(|diff|) × 3 capped at +20 for missiles; only the upper side is capped.
        // E.g. diff 4 gives turret ×1.10 and missile ×1.06, while diff -4 gives ×0.90 and ×0.94.
        if (diffLevel != 0)
        {
            float calc = (float)assemble_turret_final_dmg * (100 + Mathf.Min(30, Mathf.Sqrt(Mathf.Abs(diffLevel)) * 5 * diffLevel / Mathf.Abs(diffLevel))) * 0.01f;
            assemble_turret_final_dmg = (int)calc;

            calc = (int)(assemble_missile_dmg * (100 + Mathf.Min(20, Mathf.Sqrt(Mathf.Abs(diffLevel)) * 3 * diffLevel / Mathf.Abs(diffLevel))) * 0.01f);
            assemble_missile_dmg = (int)calc;
        }

        // The special missile count is the fighter's slot count capped by the owned amount, and
        // zero when the missile entry's Index is 5000000; e.g. 4 slots and 2 owned give 2.
        int assemble_aircraft_can_equip_missile_cnt = (int)Mathf.Min(cItemFighter.MissileSlot, missileInventoryItem.Index == 5000000 ? 0 : missileInventoryItem.Amount);

        // Movement and pilotage grow linearly with their inventory levels, heat capacity is scaled
        // by 0.001 and cool speed by 0.01 from the table values.
        PlayerMovement = (float)cItemFighter.Movement + (float)cItemFighter.MLvupAdd * fighterInventoryItem.MOVLevel;
        PlayerPilotage = (float)cItemFighter.Pilotage + (float)cItemFighter.PLvupAdd * fighterInventoryItem.PilotageLevel;
        HeatGaugeBarUIMaxHeatValue = 0.001f * ((float)cItemTurret.CDG + (float)cItemTurret.CDGLvUpAdd * turretInventoryItem.CDGLevel);
        HeatGaugeBarUICoolSpeed = 0.01f * (float)cItemTurret.CDGSpeed;

        // Skin Status
        if ((Instance.PlayerEquipSkinLevelData != null) &&
            (PlayerEquipSkinLevelData.MovementPt > 0))
        {
            // Skin bonuses here are flat and apply only when positive: MovementPt adds directly to
            // movement.
            PlayerMovement += PlayerEquipSkinLevelData.MovementPt;
        }
        if ((Instance.PlayerEquipSkinLevelData != null) &&
            (PlayerEquipSkinLevelData.CDGSpeed > 0))
        {
            // CDGSpeed adds hundredths to the cool speed, e.g. 20 adds 0.2.
            HeatGaugeBarUICoolSpeed += (0.01f * PlayerEquipSkinLevelData.CDGSpeed);
        }

        // The heat gauge gets its max and cool speed only when a BattleUI is present.
        if (BattleUI)
        {
            BattleUI.HeatGaugeBarUI.SetMaxHeatValue(HeatGaugeBarUIMaxHeatValue);
            BattleUI.HeatGaugeBarUI.SetCoolSpeed(HeatGaugeBarUICoolSpeed);

            if (EnableGameMessage)
            {
                DisplayLog("SetMaxHeatValue( " + HeatGaugeBarUIMaxHeatValue.ToString() + " )");
                DisplayLog("SetCoolSpeed( " + HeatGaugeBarUICoolSpeed.ToString() + " )");
            }
        }


        DisplayLog(" Set Battle Stats.");

        Invenitem _newPilotInvenItem = new Invenitem();
        _newPilotInvenItem = null;
        _newPilotInvenItem = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipPilot];
        // Dodge chance comes from the evasion table row for the pilot's EvadeLevel, plus a tenth
        // of the skin's DodgePct; the enemy launcher receives it truncated to int, so 12.7 becomes
        // 12.
        DefaultDodgePossibility = DataTable.Instance.m_Evasion[_newPilotInvenItem.EvadeLevel].DodgePct;

        // Skin Status
        if ((Instance.PlayerEquipSkinLevelData != null) &&
            (PlayerEquipSkinLevelData.DodgePct > 0))
        {
            DefaultDodgePossibility += (0.1f * PlayerEquipSkinLevelData.DodgePct);
        }
        
        // The player's final turret damage, including the level bonus, is stored on the enemy
        // aircraft script as its BulletDamage.
        if (EnemyAircraftScript)
            EnemyAircraftScript.BulletDamage = assemble_turret_final_dmg;

        if (EnemyMissileLauncherScript)
            EnemyMissileLauncherScript.EnemyMissileDodgePossibility = (int)DefaultDodgePossibility;
        #endregion

        #region Set Machinegun, Aircraft Resource Name od Player
        // Machinegun Resource Name.
        DisplayLog(" // Find Machinegun Prefab Name.");
        // The prefab name comes from the machinegunID argument; when that ID is not in the turret
        // table the default name stays and an error is logged.
        string machinegunResourceName = "gun_01";
        if (DataTable.Instance.m_mapTurretData.ContainsKey(machinegunID))
        {
            machinegunResourceName = DataTable.Instance.m_mapTurretData[machinegunID].PResource; //Player
            LogManager.ShowLog(machinegunID.ToString() + "___SetupmachinegunResourceName=" + machinegunResourceName);
        }
        else
        {
            LogManager.ShowLogError("SetupmachinegunResourceName Error");
        }
        // A positive test index replaces the name from the test list, and it also causes the
        // table-driven turret parameters below to be skipped, leaving the prefab's own values.
        if (TestTurretResourceNameIndex_ > 0) { machinegunResourceName = TestTurretResourceName_[TestTurretResourceNameIndex_]; }


        // Machinegun
        DisplayLog("  // Setup Machinegun.");
        // If the asset bundle has no prefab of that name, the default turret prefab is loaded
        // instead.
        UnityEngine.Object machineGunResource = LoadResourceOfAssetBundle("Weapon", @machinegunResourceName);
        if (machineGunResource == null)
        {
            machineGunResource = LoadResourceOfAssetBundle("Weapon", "gun_01");

            if (EnableGameMessage)
                GameMessage += "SetupPlayerAircraft() - There is No Resource[ " + machinegunResourceName + " ]\n";
        }
        // The instance is parented under the side the player plays and zeroed locally, so it
        // follows that side's transform.
        PlayerMachinegun = (UnityEngine.GameObject)Instantiate(machineGunResource);
        PlayerMachinegun.transform.parent = (@isChaser) ? Chaser.transform : Dodger.transform;
        PlayerMachinegun.transform.localPosition = UnityEngine.Vector3.zero;
        PlayerMachinegun.transform.localRotation = UnityEngine.Quaternion.identity;

        // The Dodger's turret is turned 180 degrees about the up axis relative to its parent.
        if (!@isChaser) // If Player is Dodger, Rotate it
            PlayerMachinegun.transform.localRotation = UnityEngine.Quaternion.AngleAxis(180, UnityEngine.Vector3.up);
        // The turret aims at the opposite side, and its lock-on box receives the missile buttons,
        // charge panels, gauges and fire sprites from BattleUI.
        PlayerTurretScript = PlayerMachinegun.GetComponent<Machinegun>();
        PlayerTurretScript.Target = (@isChaser) ? Dodger : Chaser;
        PlayerLockOnBoxScript = PlayerTurretScript.LockOnBox.GetComponent<LockOnBox>();
        PlayerLockOnBoxScript.SpecialMissileButton = this.BattleUI.SpecialMissileButtonUI;
        PlayerLockOnBoxScript.DefaultMissileButton = this.BattleUI.DefaultMissileButtonUI;
        PlayerLockOnBoxScript.goSpecialMissileLockPanel = this.BattleUI.goSpecialReadyMissileChargeEffect;
        PlayerLockOnBoxScript.goDefaultMissileLockPanel = this.BattleUI.goDefaultReadyMissileChargeEffect;
        PlayerLockOnBoxScript.HeatGaugeBar = this.BattleUI.HeatGaugeBarUI;
        PlayerLockOnBoxScript.LockOnGaugeSlider = this.BattleUI.LockOnGaugeBarUI;
        PlayerLockOnBoxScript.SpecialMissileLockOnGaugeSlider = this.BattleUI.SpecialMissileLockOnGaugeBarUI;
        PlayerLockOnBoxScript.DefaultMissileLockOnGaugeSlider = this.BattleUI.DefaultMissileLockOnGaugeBarUI;
        PlayerLockOnBoxScript.SpecialMissileFireSprite = this.BattleUI.SpecialMissileFireSprite;
        PlayerLockOnBoxScript.DefaultMissileFireSprite = this.BattleUI.DefaultMissileFireSprite;
        // Aim times for the three charge levels are table values scaled by 0.001, e.g. 1500
        // becomes 1.5.
        PlayerLockOnBoxScript.LaunchCostTime = 0.001f * (float)cItemMissile.FirstAimTime;
        PlayerLockOnBoxScript.LaunchCostTime2Level = 0.001f * (float)cItemMissile.SecondAimTime;
        PlayerLockOnBoxScript.LaunchCostTime3Level = 0.001f * (float)cItemMissile.ThirdAimTime;


        // Skin Status
        if ((Instance.PlayerEquipSkinLevelData != null) &&
            (PlayerEquipSkinLevelData.MissileChargeSpeed != 0))
        {
            // The skin adjustment applies for any non-zero MissileChargeSpeed, negative included,
            // and shifts all three levels by the same amount; e.g. -200 shortens each by 0.2.
            float calc_ms = 0.001f * PlayerEquipSkinLevelData.MissileChargeSpeed;
            PlayerLockOnBoxScript.LaunchCostTime += calc_ms;
            PlayerLockOnBoxScript.LaunchCostTime2Level += calc_ms;
            PlayerLockOnBoxScript.LaunchCostTime3Level += calc_ms;
        }

        PlayerLockOnBox = PlayerTurretScript.LockOnBox;
        // The turret's bullet total is split evenly across the two main guns and every extra gun;
        // e.g. 120 bullets with one extra gun give 40 each, and integer division drops the
        // remainder, so 100 gives 33 each.
        CurrentTurretBulletMaxCount_ = (int)cItemTurret.Bullet;
        int calcCnt = (2 + PlayerTurretScript.ExtraGunFireList.Count);
        int MPC_Cnt = CurrentTurretBulletMaxCount_ / calcCnt;

        GunFire LeftGunFireScript = PlayerTurretScript.LeftGunFire;
        GunFire RightGunFireScript = PlayerTurretScript.RightGunFire;
        LeftGunFireScript.HeatGauge = this.BattleUI.HeatGaugeBarUI;
        LeftGunFireScript.BulletCount = MPC_Cnt;
        LeftGunFireScript.BulletMaxCount = MPC_Cnt;
        // All guns share the one heat gauge, and only the left main gun is marked as left.
        LeftGunFireScript.IsLeftGun = true;
        RightGunFireScript.HeatGauge = this.BattleUI.HeatGaugeBarUI;
        RightGunFireScript.BulletCount = MPC_Cnt;
        RightGunFireScript.BulletMaxCount = MPC_Cnt;
        RightGunFireScript.IsLeftGun = false;

        foreach (GunFire extraGunFireScript in PlayerTurretScript.ExtraGunFireList)
        {
            extraGunFireScript.HeatGauge = this.BattleUI.HeatGaugeBarUI;
            extraGunFireScript.BulletCount = MPC_Cnt;
            extraGunFireScript.BulletMaxCount = MPC_Cnt;
            extraGunFireScript.IsLeftGun = false;
        }

        // The aim controller is optional; when found it takes the current invert settings.
        PlayerAimControllerScript = PlayerMachinegun.GetComponentInChildren<UserAimController>();
        if (PlayerAimControllerScript)
        {
            PlayerAimControllerScript.InvertLeftRight = InvertLeftRight;
            PlayerAimControllerScript.InvertUpDown = InvertUpDown;
        }

        // Collider scale is the table value over 1000, bullet level follows the turret damage
        // level, and the enemy aircraft gets the player turret's hit and critical-hit effect
        // names.
        BulletManager.SetPlayerBulletResource(PlayerTurretScript.BulletResourceName, 0.001f * cItemTurret.ColiderScale);
        BulletManager.SetPlayerBulletLevel(turretInventoryItem.TDDMGLevel);
        EnemyAircraftScript.SetEnemyBulletHitResource(PlayerTurretScript.BulletHitResourceName);
        EnemyAircraftScript.SetEnemyBulletCriticalHitResource(PlayerTurretScript.BulletCriticalHitResourceName);

        
        // Table-driven turret parameters apply only when no test turret is in use, and
        // UpdateGunFireStats is called last, after all of them are set.
        if (TestTurretResourceNameIndex_ <= 0)
        {

            // Machinegun Parameters
            PlayerTurretScript.NormalDamageDisplayColor = ParseTableColor(cItemTurret.DMGFontColor);
            PlayerTurretScript.NormalDamageDisplaySize = cItemTurret.DMGFontSize;
            PlayerTurretScript.NormalDamageDisplayLifeTime = 0.001f * cItemTurret.DMGFontDuration;

            PlayerTurretScript.CriticalDamageDisplayColor = ParseTableColor(cItemTurret.CriticalFontColor);
            PlayerTurretScript.CriticalDamageDisplaySize = cItemTurret.CriticalFontSize;
            PlayerTurretScript.CriticalDamageDisplayLifeTime = 0.001f * cItemTurret.CriticalFontDuration;

            PlayerTurretScript.BulletSpeed = cItemTurret.BulletSPD;
            PlayerTurretScript.FireSpeed = 0.001f * cItemTurret.FireSpeed;
            PlayerTurretScript.HeatValuePerShot = 0.001f * cItemTurret.CDGAdd;

            // Damage-over-time fields are set only for turrets with a positive BulletDot; the
            // cycle is the burn time divided by BulletDotCycle, e.g. 3000 with 6 gives 0.5.
            if (cItemTurret.BulletDot > 0)
            {
                float DOTburnTime = 0.001f * cItemTurret.BulletDotTime;
                PlayerTurretScript.MaxGrenadeDotCount = cItemTurret.BulletDotOvr;
                PlayerTurretScript.GrenadeDotDamage = (int)(EffectEnchantPlayerTurret * (cItemTurret.BulletDot * cItemTurret.DotlvUpAdd * turretInventoryItem.TDDMGLevel));
                PlayerTurretScript.GrenadeDotDuration = (DOTburnTime);
                PlayerTurretScript.GrenadeDotCycle = (DOTburnTime) / cItemTurret.BulletDotCycle;
            }

            PlayerTurretScript.UpdateGunFireStats();
        }


        // Aircraft Resource Name.
        DisplayLog(" // Find Aircraft Prefab Name.");
        // Default fighter prefab name, kept when aircraftID is absent from the fighter table.
        string playeraircraftResourceName = "fighter_01_a_player";

        // Mission stages take the skin from the per-slot array at the current fighter slot, other
        // battles use the single equipped skin.
        int equipSkinIndex = PlayerInfomation.Instance.EquipSkin;
        if (Instance.BattleType == BattleTypeTAG.MissionStage)
            equipSkinIndex = PlayerInfomation.Instance.arEquipSkin[CurPlayerFighterSlotIndex];

        if (DataTable.Instance.m_mapItemFighter.ContainsKey(aircraftID))
        {
            playeraircraftResourceName = DataTable.Instance.m_mapItemFighter[aircraftID].PResource; //Player
            // A skin replaces the prefab name only when it is non-zero, exists in the skin table
            // and is listed in this fighter's SkinData; the loop does not stop at a match.
            if (equipSkinIndex != 0 &&
                DataTable.Instance.m_AllSkinData.ContainsKey(equipSkinIndex) &&
                DataTable.Instance.m_mapItemFighter[aircraftID].SkinData.Count > 0)
            {
                for (int i = 0; i < DataTable.Instance.m_mapItemFighter[aircraftID].SkinData.Count; i++)
                {
                    if (DataTable.Instance.m_mapItemFighter[aircraftID].SkinData[i].Index == equipSkinIndex)
                    {
                        playeraircraftResourceName = DataTable.Instance.m_AllSkinData[equipSkinIndex].PResource;
                        DisplayLog("PlayerAirCraft_Equip Skin Index : " + DataTable.Instance.m_mapItemFighter[aircraftID].SkinData[i].Index);
                    }
                }
            }


            LogManager.ShowLog(aircraftID.ToString() + "___SetupaircraftIDResourceName=" + playeraircraftResourceName);
        }
        else
        {
            LogManager.ShowLogError("___SetupaircraftIDResourceName Error");
        }
        // A positive test fighter index overrides the name with the test entry plus the _player
        // suffix.
        if (TestFighterResourceNameIndex_ > 0) { playeraircraftResourceName = TestFighterResourceName_[TestFighterResourceNameIndex_] + "_player"; }


        // Aircrafrt
        DisplayLog("   // Setup Aircraft.");
        // A missing fighter prefab falls back to the default player fighter.
        UnityEngine.Object resource = LoadResourceOfAssetBundle("Fighter", @playeraircraftResourceName);
        if (resource == null)
        {
            resource = LoadResourceOfAssetBundle("Fighter", "fighter_01_a_player");

            if (EnableGameMessage)
                GameMessage += "SetupPlayerAircraft() - There is No Resource[ " + playeraircraftResourceName + " ]\n";
        }
        PlayerAircraft = (UnityEngine.GameObject)Instantiate(resource);
        PlayerAircraft.transform.parent = (@isChaser) ? Chaser.transform : Dodger.transform;
        PlayerAircraft.transform.localPosition = UnityEngine.Vector3.zero;
        PlayerAircraft.transform.localRotation = UnityEngine.Quaternion.identity;

        AirCraft aircraft = PlayerAircraft.GetComponent<AirCraft>();
        // All aircraft wiring, including the missile launcher and button targets, is done only
        // when the prefab carries an AirCraft component.
        if (aircraft)
        {
            PlayerAircraftScript = aircraft;
            aircraft.GameManager = this;
            aircraft.IsPlayerAirCraft = true;
            aircraft.AirCraftHP_UISlider = this.BattleUI.PlayerHPBarUI;
            aircraft.AirCraftHP_UILabel = this.BattleUI.PlayerHPLabelUI;
            // Current and max HP are clamped to at least 1, and the original max keeps the base
            // value before enchant and skin bonuses.
            aircraft.AirCraftHP = aircraft.AirCraftMaxHP = Mathf.Max(1, (int)assemble_fighter_max_hp);
            aircraft.AirCraftOriginalMaxHP = Mathf.Max(1, (int)assemble_fighter_base_hp);
            aircraft.HitEffect = PlayerTurretScript.HitEffect;
            aircraft.InjuryUIEffect = this.BattleUI.InjuryEffect;
            aircraft.ShieldUIEffect = this.BattleUI.ShieldEffect;
            aircraft.MissileDamageUIEffect = this.BattleUI.MissileDamageEffect;
            aircraft.OilHitEffect = this.BattleUI.OilHitEffect;
            aircraft.LeftBlackSmoke = PlayerTurretScript.LeftBlackSmoke;
            aircraft.RightBlackSmoke = PlayerTurretScript.RightBlackSmoke;
            aircraft.IsChaser = isChaser;
            // DamageReset is called only after HP and the UI references have been assigned.
            aircraft.DamageReset();


            // EnemyTurretData check!
            if (DataTable.Instance.m_mapTurretData.ContainsKey(EnemyMachinegunID))
            {
                CItemTurret machineGunforEnemyHitTurret = DataTable.Instance.m_mapTurretData[EnemyMachinegunID];
                aircraft.SetBulletHitResource(machineGunforEnemyHitTurret.SelfHitEffectResource);
            }
            // Missile!
            int missileID = PlayerInfomation.Instance.EquipItem4;
            LockOnBox lockOnBox = PlayerTurretScript.LockOnBox.GetComponent<LockOnBox>();
            MissileLauncher missileLauncher = aircraft.MissileLauncher.GetComponent<MissileLauncher>();
            missileLauncher.SpecialMissileID = missileID;
            missileLauncher.Target = (@isChaser) ? Dodger : Chaser;
            missileLauncher.LockOnBox = lockOnBox;
            missileLauncher.IsEnemyMissileLauncher = false;
            missileLauncher.IsChaserMissileLauncher = isChaser;
            missileLauncher.MissileDamage = assemble_missile_dmg;
            missileLauncher.SetSpecialMissileResource(cItemMissile.PResource, cItemMissile.EResource);
            missileLauncher.SpecialMissileCount = assemble_aircraft_can_equip_missile_cnt;
            // Missile table percentages are scaled by 0.01 and durations by 0.001; e.g. MDPct 150
            // gives a ratio of 1.5 and MDownD 2000 gives 2.0.
            missileLauncher.SpecialMissileDamageRatio = (0.01f * (float)cItemMissile.MDPct);
            missileLauncher.SpecialMissileAdditionalDamage = (int)cItemMissile.MDAdd;
            missileLauncher.SpecialMissileDotDamage = (0.01f * (float)cItemMissile.DotDmg);
            missileLauncher.SpecialMissileDotDuration = (0.001f * cItemMissile.DotDuration);
            missileLauncher.SpecialMissileMovementDown = (0.01f * (float)cItemMissile.MDown);
            missileLauncher.SpecialMissileMovementDownDuration = (0.001f * (float)cItemMissile.MDownD);

            // Oil effect and auto guidance are chosen by fixed missile IDs.
            missileLauncher.SpecialMissileHasOilEffect = (missileID == 5000700);

            // Auto-guided special missiles
            missileLauncher.SpecialMissileIsAutoMissile = ((missileID == 5000600) || (missileID == 5000800) || (missileID == 5000900));

            // The second and third charge levels multiply damage by their percent over 100, e.g.
            // 150 gives 1.5.
            missileLauncher.DamageRatioFor2ndLevel = 0.01f * (float)cItemMissile.SecondChargePct;
            missileLauncher.DamageRatioFor3rdLevel = 0.01f * (float)cItemMissile.ThirdChargePct;
            PlayerMissileLauncherScript = missileLauncher;
            PlayerMissileLauncher = aircraft.MissileLauncher;

            // The lock-on box gets its launcher only after the launcher is fully configured, so
            // both reference each other.
            lockOnBox.MissileLauncher = missileLauncher;

            // Both missile buttons send their messages to the launcher object; each is set only
            // when the button and its UIButtonMessage exist.
            if (this.BattleUI.SpecialMissileButtonUI)
            {
                UIButtonMessage msg = this.BattleUI.SpecialMissileButtonUI.GetComponent<UIButtonMessage>();
                if (msg)
                {
                    msg.target = aircraft.MissileLauncher;
                }
            }

            if (this.BattleUI.DefaultMissileButtonUI)
            {
                UIButtonMessage msg = this.BattleUI.DefaultMissileButtonUI.GetComponent<UIButtonMessage>();
                if (msg)
                {
                    msg.target = aircraft.MissileLauncher;
                }
            }
            this.BattleUI.HideMissileDamageRatio();
            this.BattleUI.UpdatePilotImage();

            // The heat gauge starts empty for the new aircraft.
            if (this.BattleUI.HeatGaugeBarUI)
                this.BattleUI.HeatGaugeBarUI.SetHeatValue(0);
        }

        DisplayLog("SetupPlayerAircraft()_End");
        #endregion
    }

    /// <summary>
    /// Drops every cached enemy turret, gun fire and launcher reference first, then destroys the
    /// enemy aircraft object; with isGameEnd it also destroys every child of Dodger.
    /// </summary>
    private void ClearEnemyAircraft(bool isGameEnd)
    {
        if (EnableGameMessage)
            GameMessage += "ClearEnemyAircraft()\n";

        EnemyLeftTurretScript = null;
        EnemyRightTurretScript = null;
        EnemyLeftGunFireScript = null;
        EnemyRightGunFireScript = null;
        EnemyExtraTurretScriptList_.Clear();
        EnemyExtraGunFireScriptList_.Clear();
        EnemyMissileLauncherScript = null;

        if (EnemyAircraft)
        {
            DestroyObject(EnemyAircraft);
            EnemyAircraft = null;

        }

        if (isGameEnd) // 게임종료시
        {
            // The child count is read once; Unity's Destroy takes effect later in the frame, so
            // GetChild(i) still finds each child while the loop runs.
            int playerCtrlObjCnt = Dodger.transform.childCount;
            for (int i = 0; i < playerCtrlObjCnt; i++)
            {
                Transform tr1 = Dodger.transform.GetChild(i);
                Destroy(tr1.gameObject);
            }
        }
    }

    /// <summary>
    /// Nulls every cached player script reference, clears the special missile button target, then
    /// destroys the aircraft and turret objects; with isGameEnd it also destroys every child of
    /// Chaser.
    /// </summary>
    private void ClearPlayerAircraft(bool isGameEnd)
    {
        if (EnableGameMessage)
            GameMessage += "ClearPlayerAircraft()\n";

        PlayerAircraftScript = null;
        PlayerTurretScript = null;
        PlayerAimControllerScript = null;
        PlayerLockOnBoxScript = null;
        PlayerMissileLauncherScript = null;
        PlayerMissileLauncher = null;

        if (PlayerAircraft)
        {
            // The button's target is cleared before the aircraft is destroyed, so the button no
            // longer points at its launcher.
            UIButtonMessage msg = this.BattleUI.SpecialMissileButtonUI.GetComponent<UIButtonMessage>();
            msg.target = null;

            DestroyObject(PlayerAircraft);
            PlayerAircraft = null;
        }

        if (PlayerMachinegun)
        {
            DestroyObject(PlayerMachinegun);
            PlayerMachinegun = null;
        }
        if (isGameEnd) { // 게임종료시
            int playerCtrlObjCnt = Chaser.transform.childCount;
            for (int i = 0; i < playerCtrlObjCnt; i++)
            {
                Transform tr1 = Chaser.transform.GetChild(i);
                Destroy(tr1.gameObject);
            }
        }
    }


    /// <summary>
    /// Does nothing outside an active battle. Updates the NPC ID, matching rule and NPC stats (by
    /// index in mission stages), resets the enemy name and sprite, and only reserves the aircraft
    /// swap instead of rebuilding now.
    /// </summary>
    public void ChangeNPC(int npcID)
    {
        if (IsFightingOnBattle == false)
            return;

        CurrentNpcID = npcID;

        SetupMatchingRule();

        if (Instance.BattleType != BattleTypeTAG.MissionStage)
        {
            SetupNPCBattleStats(IsAlternativeNPCGamemode);
        }
        else
        {
            SetupNPCBattleStatsByIndex(CurrentNpcID);
        }

        if (this.BattleUI != null)
        {
            this.BattleUI.ResetEnemyNickName();
            this.BattleUI.ResetEnemySprite();
        }
        // EnemyAircraftID is read after the NPC stats setup above has run.
        ReserveChangeEnemyAircraft(EnemyAircraftID);
    }

    /// <summary>
    /// Runs only in an active single-player battle. The old enemy plays its change explosion while
    /// still present, is cleared without game-end handling, and the new enemy is built with NPC
    /// stats reapplied before boost state and turn speed are reset.
    /// </summary>
    private void ChangeEnemyAircraft(int aircraftID)
    {
        if (IsFightingOnBattle == false || IsSingleGameMode == false)
            return;

        if (EnemyAircraftScript)
        {
            EnemyAircraftScript.ExplosionForChange();
        }

        EnemyAircraftID = aircraftID;

        ClearEnemyAircraft(false);

        SetupEnemyAircraft(false, EnemyAircraftID);
        ApplyNPCBattleStats(IsAlternativeNPCGamemode);

        if (this.BattleUI != null)
        {
            this.BattleUI.ResetEnemyTurretHPBarList();
        }

        EnemyBoostTime = 0;
        EnemyBoostRatio = 1;
        IsEnemyUsingBoost = false;
        UpdateTurnSpeed();

        // Player turret damage is recomputed the same way as in SetupPlayerAircraft, because the
        // level bonus depends on EnemyLevel as it stands now; here the enchant is not added to
        // UsedItemList.
        if (EnemyAircraftScript)
        {
            float EffectEnchantPlayerTurret = 1.0f;
            int ItemID_CheckPlayerTurretEnchant = 4200001;
            if ((!PlayerInfomation.Instance.Inven.ContainsKey(ItemID_CheckPlayerTurretEnchant)) || (PlayerInfomation.Instance.Inven[ItemID_CheckPlayerTurretEnchant].Amount <= 0))
            {
                ItemID_CheckPlayerTurretEnchant = 4000500;
            }

            if ((PlayerInfomation.Instance.Inven.ContainsKey(ItemID_CheckPlayerTurretEnchant)) && (PlayerInfomation.Instance.Inven[ItemID_CheckPlayerTurretEnchant].Amount > 0))
            {
                CItemInnerShop cItemInnerShop_EnchantPlayerTurret = DataTable.Instance.m_mapItemInnerShop[ItemID_CheckPlayerTurretEnchant];
                EffectEnchantPlayerTurret = 0.01f * (float)cItemInnerShop_EnchantPlayerTurret.TMaxDmgUp;

                // Apply skin turret item ratio
                if ((Instance.PlayerEquipSkinLevelData != null) &&
                    (PlayerEquipSkinLevelData.TurretItemPct > 0))
                {
                    EffectEnchantPlayerTurret += (0.001f * (float)PlayerEquipSkinLevelData.TurretItemPct);
                }
            }


            CItemTurret cItemTurret = DataTable.Instance.m_mapTurretData[PlayerInfomation.Instance.EquipTurret];    // player Turret
            Invenitem turretInventoryItem = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipTurret]; // player Turret
            CGunman cGunman = DataTable.Instance.m_mapGunman[PlayerInfomation.Instance.Level]; // player gunman data

            int assemble_turret_base_dmg = (int)cItemTurret.TurretDmg + (int)cItemTurret.TDLvUpAdd * turretInventoryItem.TDDMGLevel + cGunman.TurretDmg; // player Turret
            float assemble_turret_dmg_ratio = 0.001f * (float)cItemTurret.TurretDmgScale;                                                                // player Turret

            int assemble_turret_final_dmg = (int)(EffectEnchantPlayerTurret * assemble_turret_dmg_ratio * assemble_turret_base_dmg);                     // player Turret

            int diffLevel = PlayerInfomation.Instance.Level - EnemyLevel;                                                                              // player Turret

            if (diffLevel != 0)
            {
                float calc = (float)assemble_turret_final_dmg * (100 + Mathf.Min(30, Mathf.Sqrt(Mathf.Abs(diffLevel)) * 5 * diffLevel / Mathf.Abs(diffLevel))) * 0.01f;
                assemble_turret_final_dmg = (int)calc;
            }

            EnemyAircraftScript.BulletDamage = assemble_turret_final_dmg;
            EnemyAircraftScript.SetEnemyBulletHitResource(PlayerTurretScript.BulletHitResourceName);
            EnemyAircraftScript.SetEnemyBulletCriticalHitResource(PlayerTurretScript.BulletCriticalHitResourceName);
        }

        if (EnemyMissileLauncherScript)
            EnemyMissileLauncherScript.EnemyMissileDodgePossibility = (int)DefaultDodgePossibility;

        // Random Position
        UnityEngine.Vector2 ranCircle = UnityEngine.Random.insideUnitCircle * 50.0f;
        UnityEngine.Vector3 ranRot = Chaser.transform.right * ranCircle.x + Chaser.transform.up * ranCircle.y;
        Dodger.transform.position = Chaser.transform.position + ranRot;
        Dodger.transform.rotation *= UnityEngine.Quaternion.FromToRotation(Chaser.transform.forward, ranRot);

        // Reset MaterialApplier.cs
        MaterialApplier.GlobalAircraftDotDamageMode = false;
        MaterialApplier.GlobalAircraftWeakStateMode = false;
        MaterialApplier.GlobalAircraftOilEffectMode = false;
        MaterialApplier.GlobalAircraftBerserkStateMode = false;

        // Machine gun fire is started again after the swap.
        OnStartMachinegunFire();
    }

    /// <summary>
    /// Runs only in an active single-player battle. Rebuilds the player always as Chaser, reapplies
    /// NPC stats, resets boost and turn speed, and resets missiles and items in BattleUI.
    /// </summary>
    private void ChangePlayerAircraft(int aircraftID, int turretID)
    {
        if (IsFightingOnBattle == false || IsSingleGameMode == false)
            return;

        if (PlayerAircraftScript)
        {
            PlayerAircraftScript.ExplosionForChange();
        }

        ClearPlayerAircraft(false);

        SetupPlayerAircraft(true, aircraftID, turretID);
        ApplyNPCBattleStats(IsAlternativeNPCGamemode);

        BoostTime = 0;
        BoostRatio = 1;
        IsUsingBoost = false;
        UpdateTurnSpeed();

        if (this.BattleUI != null)
        {
            this.BattleUI.ResetMissileAndItem();
        }

        if (PlayerAircraftScript)
        {
            if (PlayerAircraftScript.MissileDamageUIEffect)
            {
                PlayerAircraftScript.MissileDamageUIEffect.StartEffect();
            }

            // The dodge cutscene direction is random: a value above 0 from Range(-1, 1) picks
            // right.
            float ran = UnityEngine.Random.Range(-1.0f, 1.0f);
            bool isRight = (ran > 0.0f) ? true : false;
            PlayerAircraftScript.PlayDodgingCutscene(isRight, false);

            if (EnemyAircraftScript)
            {
                // Berserk damage mode is on only when the enemy's berserk state is both active and
                // enabled.
                PlayerAircraftScript.IsBerserkDamageMode = EnemyAircraftScript.IsBerserkState && EnemyAircraftScript.IsEnableBerserkState;
            }
        }
    }

    /// <summary>
    /// Only records the request flag and aircraft ID; this method changes no aircraft itself.
    /// </summary>
    public void ReserveChangeEnemyAircraft(int aircraftID)
    {
        IsNeedToChangeEnemyAircraft = true;
        ReservedEnemyAircraftID = aircraftID;
    }
    #endregion
}

/*
 * Computes the player's battle stats from the equipped aircraft, turret, missile and pilot, their
 * inventory levels, owned consumable items and skin bonuses, and sends them through a fixed series
 * of NetworkManager notifications that ends with NotifyCompleteBattleInfoSending. It also writes
 * shared GameManager fields such as PlayerMovement, the heat gauge values and the turn speed of
 * the dodger and chaser controllers. Show and hide requests for the server communication UI only
 * set flags, and the On* methods act on MainUI. A guest-login coroutine routes the player to
 * nickname input, terms, pilot choice, tutorial or lobby, and coroutines load textures over WWW
 * with a fallback resource. The Start* methods reset battle flags and timers, pick
 * BattleMatchingRule, then either register with the server or start an NPC battle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class GameManager : GameEventDelegate {

    /// <summary>
    /// Reads EnemyLevel, so the enemy level must be set before this runs. Every table and Inven
    /// lookup below uses the indexer except the missile inventory entry, so an unknown aircraft,
    /// turret, pilot or level stops the method before any notification is sent.
    /// </summary>
    public void SendBattleInfos()
    {
        // Raises a missile ID below 5000000 to 5000000, so the missile table lookup never uses a
        // smaller value. SendMissileInfo applies the same clamp.
        if (PlayerInfomation.Instance.EquipItem4 < 5000000)
        {
            PlayerInfomation.Instance.EquipItem4 = 5000000;
        }

        CItemFighter cifPlayerAircraft = null;
        cifPlayerAircraft = DataTable.Instance.m_mapItemFighter[PlayerInfomation.Instance.EquipAircraft];

        CItemTurret citPlayerMachinegun = DataTable.Instance.m_mapTurretData[PlayerInfomation.Instance.EquipTurret];

        CItemMissile citPlayerMissile = DataTable.Instance.m_mapItemMissile[PlayerInfomation.Instance.EquipItem4];

        CItemPilot citPlayerPilot = DataTable.Instance.m_mapPilotData[PlayerInfomation.Instance.EquipPilot];

        // Gunman stats are keyed by the player's level, not by an equipped item.
        CGunman CgmPlayerGunman = DataTable.Instance.m_mapGunman[PlayerInfomation.Instance.Level];

        // The aircraft, turret and pilot must be present in Inven, because the indexer throws on a
        // missing key. The missile is guarded by ContainsKey, here and in SendMissileInfo.
        Invenitem invenAircraft = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipAircraft];
        Invenitem invenMachinegun = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipTurret];
        Invenitem invenMissile = PlayerInfomation.Instance.Inven.ContainsKey(PlayerInfomation.Instance.EquipItem4) ? PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipItem4] : null;
        Invenitem invenPilot = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipPilot];

        // If the checksum fails, a battle result and a keep-hole report are sent, but the method
        // still goes on to compute and send all battle info.
        if (DataTable.Instance.IsValidCheckSumForGunman(CgmPlayerGunman)) {
            if (EnableGameMessage) GameMessage += "IsValidCheckSumForGunman() -> Valid!\n";
        }
        else {
            if (EnableGameMessage) GameMessage += "IsValidCheckSumForGunman() -> Not Valid!\n";
            NetworkManager.Instance.RequestBattleResult(false, false, true);
            ServerManager.Instance.SendOnKeepHoleMissingTime(SocialManager.Instance.LocalUserInfo.UserUniqueID, 0.0f, 0.0f, true);
        }

        int absorbItemID = 4000100;
        float ABS = 1.0f;
        if (PlayerInfomation.Instance.Inven.ContainsKey(absorbItemID) && PlayerInfomation.Instance.Inven[absorbItemID].Amount > 0) {
            CItemInnerShop absorb = DataTable.Instance.m_mapItemInnerShop[absorbItemID];
            ABS = 0.01f*(float)absorb.MDAbsorb;
        }

        // LA is a multiplier that stays 1.0 without the item. With the item, the table value is
        // the whole percentage, so an FMaxHpUp of 120 gives 1.2.
        int lifealterationItemID = 4000400;
        float LA = 1.0f;
        if(PlayerInfomation.Instance.Inven.ContainsKey(lifealterationItemID) && PlayerInfomation.Instance.Inven[lifealterationItemID].Amount > 0) {
            CItemInnerShop lifealteration = DataTable.Instance.m_mapItemInnerShop[lifealterationItemID];
            LA = 0.01f*(float)lifealteration.FMaxHpUp;

            // The skin bonus is in tenths of a percent and applies only when the HP item is owned.
            // An HpItemPct of 50 raises LA by 0.05.
            if(Instance.PlayerEquipSkinLevelData != null && PlayerEquipSkinLevelData.HpItemPct > 0) {
                LA += 0.001f*PlayerEquipSkinLevelData.HpItemPct;
            }
        }

        // Item 4200001 is preferred. If it is missing or has no amount, 4000500 is checked instead
        // with the same amount rule, so at most one of the two sets TI.
        float TI = 1.0f;
        int bulletalterationItemID = 4200001;
        if(!PlayerInfomation.Instance.Inven.ContainsKey(bulletalterationItemID) || PlayerInfomation.Instance.Inven[bulletalterationItemID].Amount <= 0)
            bulletalterationItemID = 4000500;

        if (PlayerInfomation.Instance.Inven.ContainsKey(bulletalterationItemID) && PlayerInfomation.Instance.Inven[bulletalterationItemID].Amount > 0) {
            CItemInnerShop bulletalteration = DataTable.Instance.m_mapItemInnerShop[bulletalterationItemID];
            // As with LA, TMaxDmgUp replaces the 1.0 default instead of adding to it. The skin
            // TurretItemPct below adds tenths of a percent.
            TI = 0.01f*(float)bulletalteration.TMaxDmgUp;

            if(Instance.PlayerEquipSkinLevelData != null && PlayerEquipSkinLevelData.TurretItemPct > 0) {
                TI += 0.001f*PlayerEquipSkinLevelData.TurretItemPct;
            }
        }

        // Positive when the player outlevels the enemy. Its sign decides whether the damage values
        // below rise or fall.
        int lifeDiff = PlayerInfomation.Instance.Level - EnemyLevel;

        // Base HP is gunman HP plus aircraft HP plus the per-level gain times HPLevel. For
        // example, 100 + 500 + 20*3 = 660, LA 1.2 gives 792, and then the skin's flat HpPt is
        // added. NotifyMaxHP sends both the altered and the base value.
        int playerLifePoint = CgmPlayerGunman.Hp + (int)cifPlayerAircraft.HP + (int)cifPlayerAircraft.HpLvupAdd * invenAircraft.HPLevel;
        int playerLifePointAltered = (int)(LA * playerLifePoint);
        if (Instance.PlayerEquipSkinLevelData != null && PlayerEquipSkinLevelData.HpPt > 0)
            playerLifePointAltered += PlayerEquipSkinLevelData.HpPt;

        // Turret damage is the base value plus the per-level gain times TDDMGLevel plus the gunman
        // bonus, then scaled by TurretDmgScale in tenths of a percent and by TI. For example, (50
        // + 5*2 + 10) * 1.0 * 1.1 = 77 after truncation.
        int Damage = (int)citPlayerMachinegun.TurretDmg + (int)citPlayerMachinegun.TDLvUpAdd * invenMachinegun.TDDMGLevel + CgmPlayerGunman.TurretDmg;
        float percentScale = 0.001f * (float)citPlayerMachinegun.TurretDmgScale;
        Damage = (int)(TI * percentScale * Damage);

        int CurrentMissileDmg = CgmPlayerGunman.MissileDmg;

        // The guard keeps lifeDiff / |lifeDiff|, the sign, from dividing by zero. The turret
        // change is sign*sqrt(|diff|)*5 percent and the missile change is sign*sqrt(|diff|)*3
        // percent. Mathf.Min caps only the bonus, at 30 and 20, so a diff of 4 gives 110% and
        // 106%, while a diff of -36 gives 70% and 82%.
        if (lifeDiff != 0)
        {
            float Value = Damage * (100f + Mathf.Min(30f, Mathf.Sqrt((float)Mathf.Abs(lifeDiff)) * 5f * lifeDiff / Mathf.Abs(lifeDiff))) * 0.01f;
            Damage = (int)Value;
            Value = CurrentMissileDmg * (100f + Mathf.Min(20f, Mathf.Sqrt((float)Mathf.Abs(lifeDiff)) * 3f * lifeDiff / Mathf.Abs(lifeDiff))) * 0.01f;
            CurrentMissileDmg = (int)Value;
        }

        // Usable missile slots are the smaller of the aircraft's slot count and the owned missile
        // amount. With no inventory entry for the missile this is 0.
        int missileSlot = (int)Mathf.Min(cifPlayerAircraft.MissileSlot, invenMissile != null ? invenMissile.Amount : 0);

        // Stored on GameManager and read later by UpdateTurnSpeed. The skin MovementPt is added as
        // a flat amount.
        PlayerMovement = (float)cifPlayerAircraft.Movement + (float)cifPlayerAircraft.MLvupAdd * invenAircraft.MOVLevel;
        if (Instance.PlayerEquipSkinLevelData != null && PlayerEquipSkinLevelData.MovementPt > 0)
            PlayerMovement += PlayerEquipSkinLevelData.MovementPt;

        PlayerPilotage = (float)cifPlayerAircraft.Pilotage + (float)cifPlayerAircraft.PLvupAdd * invenAircraft.PilotageLevel;

        // Evade chance in whole percent is Evade/(EnemyLevel*33 + 300), capped at 0.45 and
        // truncated. Evade 150 against level 10 gives 150/630, which becomes 23. The skin
        // DodgePct, in tenths of a percent, is added after the cap, so the total can go above 45.
        int MissileEvadePossibility = (int)(100.0f * Mathf.Min(0.45f, (float)citPlayerPilot.Evade / (EnemyLevel * 33.0f + 300.0f)));
        if (Instance.PlayerEquipSkinLevelData != null && PlayerEquipSkinLevelData.DodgePct > 0)
            MissileEvadePossibility += (int)(0.1f * PlayerEquipSkinLevelData.DodgePct);

        // Max heat is (CDG + CDGLvUpAdd*CDGLevel)/1000. The cool speed below is CDGSpeed/100, plus
        // the skin's CDGSpeed/100.
        HeatGaugeBarUIMaxHeatValue = 0.001f * ((float)citPlayerMachinegun.CDG + (float)citPlayerMachinegun.CDGLvUpAdd * invenMachinegun.CDGLevel);

        HeatGaugeBarUICoolSpeed = 0.01f * (float)citPlayerMachinegun.CDGSpeed;
        if (Instance.PlayerEquipSkinLevelData != null && PlayerEquipSkinLevelData.CDGSpeed > 0)
            HeatGaugeBarUICoolSpeed += 0.01f * PlayerEquipSkinLevelData.CDGSpeed;
        UsedItemList.Clear();

        NetworkManager.NotifySelectAircraft(PlayerInfomation.Instance.EquipAircraft, invenAircraft.MOVLevel + invenAircraft.HPLevel);

        // CurrentSkinIndex stays 0 unless the equipped skin matches an Index in the aircraft's
        // SkinData. An unknown skin is therefore sent as 0.
        int CurrentSkinIndex = 0;
        CItemFighter SelectedFighter = new CItemFighter();
        SelectedFighter = DataTable.Instance.m_mapItemFighter[PlayerInfomation.Instance.EquipAircraft];
        for (int i = 0; i < SelectedFighter.SkinData.Count; i++) {

            if(SelectedFighter.SkinData[i].Index == PlayerInfomation.Instance.EquipSkin) {
                CurrentSkinIndex = PlayerInfomation.Instance.EquipSkin;
            }

        }

        // The aircraft level argument is MOVLevel + HPLevel, and the turret level argument is
        // TDDMGLevel + CDGLevel. The completion notice is sent last, after every stat.
        NetworkManager.NotifySelectAircraftSkin(PlayerInfomation.Instance.EquipAircraft, invenAircraft.MOVLevel + invenAircraft.HPLevel, CurrentSkinIndex);
        NetworkManager.NotifySelectMachinegun(PlayerInfomation.Instance.EquipTurret, invenMachinegun.TDDMGLevel + invenMachinegun.CDGLevel, invenMachinegun.TDDMGLevel);
        NetworkManager.NotifySelectMissile(PlayerInfomation.Instance.EquipItem4, missileSlot);
        NetworkManager.NotifyCurrentPilotage((int)PlayerPilotage);
        NetworkManager.NotifyCurrentMovement((int)PlayerMovement);
        NetworkManager.NotifyMaxHP(playerLifePointAltered, playerLifePoint);
        NetworkManager.NotifyCurrentMissileDodgePossibility(MissileEvadePossibility);
        NetworkManager.NotifyCurrentGearCost((int)PlayerInfomation.Instance.UserGearCoast);
        NetworkManager.NotifyCompleteBattleInfoSending();
    }

    /// <summary>
    /// Sends only the missile selection, using the same clamp and slot rule as SendBattleInfos. If
    /// the missile is not in Inven, nothing is sent.
    /// </summary>
    public void SendMissileInfo()
    {
        LogManager.ShowLogWarning("PlayerInfomation.Instance.EquipItem4 :" + PlayerInfomation.Instance.EquipItem4);
        if (PlayerInfomation.Instance.EquipItem4 < 5000000)
        {
            PlayerInfomation.Instance.EquipItem4 = 5000000;
        }

        CItemFighter cifPlayerAircraft = null;
        cifPlayerAircraft = DataTable.Instance.m_mapItemFighter[PlayerInfomation.Instance.EquipAircraft];
        if (PlayerInfomation.Instance.Inven.ContainsKey (PlayerInfomation.Instance.EquipItem4)) 
        {
            Invenitem invenMissile = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipItem4];
            int missileSlot = (int)Mathf.Min(cifPlayerAircraft.MissileSlot, invenMissile.Amount);
            NetworkManager.NotifySelectMissile(PlayerInfomation.Instance.EquipItem4, missileSlot);
        }
    }

    /// <summary>
    /// Each side's movement is scaled by its boost ratio while boosting. TurnSpeed is 35 minus the
    /// movement gap divided by 100, with the correction clamped to [-15, 15], so it stays in [20,
    /// 50]. For example, 1800 against 1000 gives 35 - 8 = 27.
    /// </summary>
    public void UpdateTurnSpeed() {
        float myStat = (IsUsingBoost ? BoostRatio : 1.0f) * PlayerMovement;
        float enemyStat = (IsEnemyUsingBoost ? EnemyBoostRatio : 1.0f) * EnemyMovement;

        const float BASE = 35.0f;
        float TurnSpeed = BASE - Mathf.Max (-15.0f, Mathf.Min((myStat - enemyStat) / 100.0f, 15.0f) );
        float TurnCycleTimeRatio = IsUsingBoost ? BoostRatio : 1.0f;

        if (DodgerController) {
            DodgerController.TurnSpeed = TurnSpeed;
            DisplayLog("DodgerController.TurnSpeed" + " : "+DodgerController.TurnSpeed);
            DodgerController.TurnCycleTimeRatio = TurnCycleTimeRatio;
        }
        // The chaser always gets the base 35 and gets only the boost flag, not the movement-based
        // value.
        if (ChaserController) {
            ChaserController.TurnSpeed = BASE;
            DisplayLog("ChaserController.TurnSpeed" + " : "+ChaserController.TurnSpeed);
            ChaserController.IsUsingBoost = IsUsingBoost;
        }
    }

    /// <summary>
    /// Only the dodger receives the slowdown. Without a DodgerController the call does nothing.
    /// </summary>
    public void SetMovementDown(float movementDown, float movementDownDuration) {
        if (DodgerController) {
            DodgerController.SetMovementDown(movementDown, movementDownDuration);
        }
    }

    public void SetInvertLeftRight() {
        InvertLeftRight = true;
    }

    public void UnsetInvertLeftRight() {
        InvertLeftRight = false;
    }

    public void SetInvertUpDown() {
        InvertUpDown = true;
    }

    public void UnsetInvertUpDown() {
        InvertUpDown = false;
    }

    /// <summary>
    /// Only sets the request flags and text and does not touch MainUI. OnShowServerCommunicationUI
    /// performs the actual show, and HideServerCommunicationUI sets the opposite pair of flags.
    /// </summary>
    public void ShowServerCommunicationUI(string text=null) {
        bShowServerCommunicationUI = true;
        bHideServerCommunicationUI = false;
        ShowServerCommunicationUIText = text;
    }

    /// <summary>
    /// The UI is skipped while the server is marked stopped, and also when no ServerCommunicationUI
    /// exists.
    /// </summary>
    public void OnShowServerCommunicationUI(string text="") {
        LogManager.ShowLogWarning("OnShowServerCommunicationUI");
        if (ServerManager.Instance.IsServerStop == false && MainUI.ServerCommunicationUI) {
            MainUI.ServerCommunicationUI.Show(text);
        }
    }

    public void SetServerCommunicationUIComment(string text) {
        if (MainUI.ServerCommunicationUI) {
            MainUI.ServerCommunicationUI.SetText (text);
        }
    }

    public void HideServerCommunicationUI() {
        bShowServerCommunicationUI = false;
        bHideServerCommunicationUI = true;
    }

    public void OnHideServerCommunicationUI() {
        if (MainUI.ServerCommunicationUI) {
            MainUI.ServerCommunicationUI.Hide();
        }
    }

    /// <summary>
    /// Sends the guest login request only when a SocialManager instance exists. Otherwise only the
    /// message is recorded.
    /// </summary>
    public void LoginAsKakaoGuestAccount() {
        GameMessage += "LoginAsKakaoGuestAccount()\n";

        LogManager.ShowLog ("LoginAsKakaoGuestAccount()");
        if (SocialManager.Instance) {
            SocialManager.Instance.GuestLogin();
        }
    }

    /// <summary>
    /// The log shows the flag's value from before it is set to true.
    /// </summary>
    public void OnLoginAsKakaoGuestAccount() {
        LogManager.ShowLogWarning("OnLoginAsKakaoGuestAccount() : bLoginAsGuestAccount = " + bLoginAsGuestAccount);
        bLoginAsGuestAccount = true;
    }

    /// <summary>
    /// Runs the post-login flow. It logs in on the platform, tears down the battle and dynamic main
    /// UIs, and gets a nickname if none exists. It then builds and shows the main UI, shows the
    /// terms if required, and routes to pilot choice, the tutorial or the lobby.
    /// </summary>
    IEnumerator OnLoginAsKakaoGuestAccountProcess() {
        GameMessage += "OnLoginAsKakaoGuestAccountProcess()\n";

        CrittercismInit.SetLeaveBreadcrumb("After Loding Screen");
        SocialManager.Instance.PlaformLogin ();
        DestroyBattleUI ();
        MainUI.DestroyDynamicMainUI ();

        if (PlayerInfomation.Instance.Nickname == string.Empty || PlayerInfomation.Instance.Nickname == null) {
            MainUI.StartInputNicknameUI ();
        }

        // Polls each frame until the nickname UI is no longer active, so the main UI is built only
        // after the nickname is entered. This also waits on a nickname UI that already existed,
        // not only one started just now.
        if (MainUI.InputNicknameUI) {
            while (MainUI.InputNicknameUI.GameObjectActivity) {
                yield return null;
            }
        }

        IsKaKao = false;

        MainUI.ServerCommunicationUI.Show(string.Empty);
        MainUI.BuildMainUI ();
        // Copies the nickname, which may have just been entered, into the social user info.
        SocialManager.Instance.LocalUserInfo.NickName = PlayerInfomation.Instance.Nickname;
        MainUI.Show ();
        LogManager.ShowLog("PlayerInfomation.Instance.TutorialFlag" + PlayerInfomation.Instance.TutorialFlag);
        // Terms are shown only when the service flag requires them and the player has not read
        // them. The coroutine waits until the spawned object deactivates, then destroys it.
        if (DataTable.Instance.m_Surviceflag.tos == 1 && PlayerInfomation.Instance.TosRead == 0)
        {
            LogManager.ShowLog("TermsOfService");

            UnityEngine.Object TermsOfServiceResources = Resources.Load("TermsOfService");

            Vector3 Position = new Vector3(0f, 0f, -2.6f);
            GameObject TermsOfServiceObject = (GameObject)Instantiate(TermsOfServiceResources, Position, Quaternion.identity);
            // The spawned object is parented to this object's parent so it sits beside the
            // GameManager in the hierarchy.
            TermsOfServiceObject.transform.parent = this.gameObject.transform.parent;

            if (TermsOfServiceObject)
            {
                while (TermsOfServiceObject.activeInHierarchy)
                {
                    yield return null;
                }
            }

            DestroyObject(TermsOfServiceObject);
        }

        // Pilot choice takes priority over the tutorial and lobby branches. After ChoicePilot is
        // shown the coroutine ends without waiting for it.
        if (PlayerInfomation.Instance.EquipPilot == 3000000)
        {
            LogManager.ShowLog("Check Choose Pilot");

            UnityEngine.Object ChoicePilotResources = Resources.Load("ChoicePilot");

            Vector3 Position = new Vector3(0f, 0f, -2.6f);
            GameObject ChoicePilotObject = (GameObject)Instantiate(ChoicePilotResources, Position, Quaternion.identity);
            ChoicePilot ChoicePilotscript = ChoicePilotObject.GetComponent<ChoicePilot>();
            ChoicePilotObject.transform.parent = this.gameObject.transform.parent;
            ChoicePilotObject.name = "ChoicePilotResources";
            ChoicePilotscript.Show();
        }
        else if (PlayerInfomation.Instance.TutorialFlag == 0)
        {
            MainUI.StartTutorialManager();
            MainUI.TutorialManager.DoAction();
        }
        else if (PlayerInfomation.Instance.nTutorialCategory == 200 && PlayerInfomation.Instance.nTutorialSequence <= 11)
        {
            MainUI.StartTutorialManager();
            MainUI.TutorialManager.DoAction();
        }
        else if (PlayerInfomation.Instance.nTutorialCategory == 201 && PlayerInfomation.Instance.nTutorialSequence <= 16)
        {
            MainUI.StartTutorialManager();
            MainUI.TutorialManager.DoAction();
        }
        else
        {
            MainUI.StartLobbyUI();
            MainUI.Reset();
        }
    }

    public void GameFlagClear()
    {
        Confirm.ConfirmFlagAllClear();
        GamePlayCount = 0;
    }


    /// <summary>
    /// Without an AssetBundleManager the bundle name is ignored and the resource is loaded by name
    /// from Resources.
    /// </summary>
    public UnityEngine.Object LoadResourceOfAssetBundle(string assetBundleName, string resourceName) {
        if (AssetBundleManager.Instance) {
            return AssetBundleManager.Instance.LoadResourceOfAssetBundle(assetBundleName, resourceName);
        }
        return UnityEngine.Resources.Load(resourceName);
    }

    /// <summary>
    /// Does nothing when no AssetBundleManager exists.
    /// </summary>
    public void UnloadAssetBundle(string assetBundleName, bool unloadAllLoadedObject) {
        if (AssetBundleManager.Instance) {
            AssetBundleManager.Instance.UnloadResourceOfAssetBundle(assetBundleName, unloadAllLoadedObject);
        }
    }

    /// <summary>
    /// Returns immediately. The texture is applied later by the coroutine running on this object.
    /// </summary>
    public void LoadUITextureFromURL(string url, UITexture uiTexture, bool NullHide = false, bool bIsActivity = true) {
        StartCoroutine(LoadUITextureFromURL_Impl (url, uiTexture, NullHide, bIsActivity));
    }

    /// <summary>
    /// uiTexture is checked after the download because a Unity object can be destroyed while the
    /// coroutine waits.
    /// </summary>
    public IEnumerator LoadUITextureFromURL_Impl(string url, UITexture uiTexture, bool NullHide = false, bool bIsActivity = true) {
        LogManager.ShowLog("START_LoadUITextureFromURL"+url+")");
        DisplayLog("LoadUITextureFromURL"+url+")");
        if (EnableGameMessage) {
            GameMessage += "START - LoadUITextureFromURL( ";
            GameMessage += url;
            GameMessage += " )\n";
        }

        WWW www = new WWW (url);
        yield return www;

        if (www.error == null) {
            if (uiTexture) {
                uiTexture.mainTexture = www.texture;
            }

            if (EnableGameMessage) {
                GameMessage += "END - LoadUITextureFromURL( ";
                GameMessage += url;
                GameMessage += " )\n";
            }
        }
        else {
            // On a failed download, NullHide hides the texture's object. Otherwise the object's
            // active state is set from bIsActivity and the fallback image is shown.
            if(NullHide == true) {
                if (uiTexture) {
                    uiTexture.gameObject.SetActive(false);
                }
            } else {
                if (uiTexture) {
                    uiTexture.gameObject.SetActive(bIsActivity);
                }
                UnityEngine.Object displayBoxResource = Resources.Load("common_faceslot_big");

                if (uiTexture) {
                    uiTexture.mainTexture = (Texture)displayBoxResource;
                }

                if (EnableGameMessage) {
                    GameMessage += "Wrong URL Error - LoadUITextureFromURL( ";
                    GameMessage += url;
                    GameMessage += " )\n";
                }
            }
        }
    }

    public void LoadKaKaoFriendTextureFromURL(string url, SocialManager.SocialUserInfo KakaoUserInfo, UITexture ProfileImage) {
        StartCoroutine(LoadKaKaoFriendTextureFromURL_Impl (url, KakaoUserInfo, ProfileImage));
    }

    /// <summary>
    /// Writes both the on-screen image and the cached profile image, using the fallback resource on
    /// error. ProfileImage is used without a null check.
    /// </summary>
    public IEnumerator LoadKaKaoFriendTextureFromURL_Impl(string url, SocialManager.SocialUserInfo KakaoUserInfo, UITexture ProfileImage) {
        DisplayLog("LoadKaKaoFriendTextureFromURL_Impl");
        WWW www = new WWW (url);
        yield return www;

        if (www.error == null) {
            ProfileImage.mainTexture = www.texture;
            KakaoUserInfo.UserProfileImage = www.texture;
        }
        else {
            UnityEngine.Object displayBoxResource = Resources.Load("common_faceslot_big");
            ProfileImage.mainTexture = (Texture)displayBoxResource;
            KakaoUserInfo.UserProfileImage = (Texture)displayBoxResource;
        }
    }

    public void LoadKaKaoUITextureFromURL(string url, SocialManager.SocialUserInfo KakaoUserInfo) {
        StartCoroutine(LoadKaKaoUITextureFromURL_Impl (url, KakaoUserInfo));
    }

    /// <summary>
    /// Stores the downloaded or fallback image only on the user info and updates no UI.
    /// </summary>
    public IEnumerator LoadKaKaoUITextureFromURL_Impl(string url, SocialManager.SocialUserInfo KakaoUserInfo) {
        DisplayLog("LoadKaKaoUITextureFromURL");
        WWW www = new WWW (url);
        yield return www;

        if (www.error == null) {
            KakaoUserInfo.UserProfileImage = www.texture;

            if (EnableGameMessage) {
                GameMessage += "END - LoadKaKaoUITextureFromURL( ";
                GameMessage += url;
                GameMessage += " )\n";
            }
        }
        else {
            UnityEngine.Object displayBoxResource = Resources.Load("common_faceslot_big");
            KakaoUserInfo.UserProfileImage = (Texture)displayBoxResource;

            if (EnableGameMessage) {
                GameMessage += "Wrong URL Error - LoadKaKaoUITextureFromURL( ";
                GameMessage += url;
                GameMessage += " )\n";
            }
        }
    }

    /// <summary>
    /// In random battles, a BossFighter entry keyed exactly by the consecutive win count takes
    /// priority. Otherwise the matching Type 1 rule whose MinWinCnt..MaxWinCnt contains the count
    /// is used, and because the loop does not stop, the last match in enumeration order wins. If
    /// none matches, and for every other battle type, rule 1000101 is used.
    /// </summary>
    void SetupMatchingRule() {
        BattleMatchingRule = null;
        if (BattleType == BattleTypeTAG.Random) {
            if (DataTable.Instance.BossFighter.ContainsKey(PlayerInfomation.Instance.PVP_ConsecutiveVictory))
            {
                BattleMatchingRule = DataTable.Instance.BossFighter[PlayerInfomation.Instance.PVP_ConsecutiveVictory];
            }
            else
            {
                bool bMatchingRule = false;
                foreach (MatchingRule MatchingRuleData in (DataTable.Instance.m_MatchinRuleData.Values)) {
                    if (PlayerInfomation.Instance.PVP_ConsecutiveVictory >= MatchingRuleData.MinWinCnt &&
                        PlayerInfomation.Instance.PVP_ConsecutiveVictory <= MatchingRuleData.MaxWinCnt &&
                        MatchingRuleData.Type == 1)
                    {
                        bMatchingRule = true;
                        BattleMatchingRule = MatchingRuleData;
                    }
                }
                if (bMatchingRule == false)
                {
                    BattleMatchingRule = DataTable.Instance.m_MatchinRuleData[1000101];
                }
            }
        }
        else {
            BattleMatchingRule = DataTable.Instance.m_MatchinRuleData[1000101];
        }
    }

    /// <summary>
    /// Starts the random battle.
    /// </summary>
    public void StartRandomBattle() {
        // Resets the per-battle flags, and the enemy wait limit is drawn between 3 and 9 seconds.
        // SetupMatchingRule must run before the UserIncountPct check below, which reads
        // BattleMatchingRule.
        BackButtonManager.FreezeCount (1);
        BattleRequest = BattleRequestTAG.Random;
        BattleType = BattleTypeTAG.Random;
        WaitEnemyTime = 0.0f;
        WaitEnemyTimeLimit = UnityEngine.Random.Range (3.0f, 9.0f);
        AppointBattleFlag = false;
        OnResponseBattleResult = false;
        IsSingleGameMode = false;
        ReadyCountdownTime = 10.0f;
        IsPlayerReadyForBattle = false;
        IsEnemyReadyForBattle = false;
        IsAlternativeNPCGamemode = false;
        IsNeedAlternativeNPCmode = true;

        SetupMatchingRule ();

        CalcGearCost(PlayerInfomation.Instance.EquipAircraft);

        CheckWarOpen ();

        EnemyAircraftSkin_ = 0;

        if (MainUI) {
            MainUI.StartMatchingUI ();
        }

        // With no boss, a value from 0 to 1000 is drawn and registration happens only if
        // UserIncountPct is at least that value. An UserIncountPct of 700 passes 701 of 1001
        // draws, and on a failed draw nothing more happens here. With a boss, an NPC battle starts
        // instead.
        if(CheckBossAppearance() == false) {
            System.Random WinRand = new System.Random ();
            int WinRate = WinRand.Next (0, 1001);
            if(BattleMatchingRule.UserIncountPct >= WinRate) {
                NetworkManager.RequestRandomBattleRegister ((int)BattleRequest);
            }
        }
        else {
            BattleFlagClear();
            IsBossNPCBattle = true;
            AlternativeNPCBattle ();
        }
    }

    /// <summary>
    /// Uses league entry 3 and always registers, with no boss or war check. Since BattleType is not
    /// Random, SetupMatchingRule picks rule 1000101.
    /// </summary>
    public void StartTopGunLeague() {
        BackButtonManager.FreezeCount (1);
        CurrLeague = DataTable.Instance.m_league[3];
        Instance.DisplayLog("StartTopGunLeague()");
        BattleRequest = BattleRequestTAG.Topgun;
        BattleType = BattleTypeTAG.Topgun;
        AppointBattleFlag = false;
        OnResponseBattleResult = false;
        WaitEnemyTime = 0.0f;
        WaitEnemyTimeLimit = UnityEngine.Random.Range (3.0f, 9.0f);
        IsSingleGameMode = false;
        ReadyCountdownTime = 10.0f;
        IsPlayerReadyForBattle = false;
        IsEnemyReadyForBattle = false;
        IsAlternativeNPCGamemode = false;
        IsNeedAlternativeNPCmode = true;
        SetupMatchingRule ();
        CalcGearCost(PlayerInfomation.Instance.EquipAircraft);

        if (MainUI) {
            MainUI.StartMatchingUI ();
        }

        NetworkManager.RequestRandomBattleRegister((int)BattleRequest);
    }

    /// <summary>
    /// Same flow as StartTopGunLeague but with league entry 2 and the RegularLeague request.
    /// </summary>
    public void StartRegularLeague() {
        BackButtonManager.FreezeCount (1);
        CurrLeague = DataTable.Instance.m_league[2];
        BattleRequest = BattleRequestTAG.RegularLeague;
        BattleType = BattleTypeTAG.RegularLeague;
        AppointBattleFlag = false;
        OnResponseBattleResult = false;
        WaitEnemyTime = 0.0f;
        WaitEnemyTimeLimit = UnityEngine.Random.Range (3.0f, 9.0f);
        IsSingleGameMode = false;
        ReadyCountdownTime = 10.0f;
        IsPlayerReadyForBattle = false;
        IsEnemyReadyForBattle = false;
        IsAlternativeNPCGamemode = false;
        IsNeedAlternativeNPCmode = true;
        SetupMatchingRule ();
        CalcGearCost(PlayerInfomation.Instance.EquipAircraft);

        if (MainUI) {
            MainUI.StartMatchingUI ();
        }

        NetworkManager.RequestRandomBattleRegister((int)BattleRequest);
    }

    /// <summary>
    /// Starts the mission stage.
    /// </summary>
    public void StartMissionStage(int iStageIdx) {
        LogManager.ShowLog ("StartMissionStage(" + iStageIdx + ")");
        BattleRequest = BattleRequestTAG.MissionStage;
        BattleType = BattleTypeTAG.MissionStage;
        WaitEnemyTime = 0.0f;
        WaitEnemyTimeLimit = 0.0f;
        ReadyCountdownTime = 0.0f;
        AppointBattleFlag = false;
        OnResponseBattleResult = false;
        IsSingleGameMode = true;
        IsPlayerReadyForBattle = false;
        IsEnemyReadyForBattle = false;
        IsAlternativeNPCGamemode = false;
        IsNeedAlternativeNPCmode = false;
        iStageIndex = iStageIdx;

        MissionStageData stageData = DataTable.Instance.m_dicMissionStageData[iStageIndex];

        PlayerLifeCount = (int)stageData.iEntryLimit;
        EnemyLevel = stageData.iNPCLv;
        CurPlayerFighterSlotIndex = 0;
        CurEnemyFighterSlotIndex = 0;
        SumEnemyFighterHP = 0;

        CalcGearCostForMissionStage();

        if (MainUI) {
            BackButtonManager.Register (25, MainUI);	// Mission Stage
            MainUI.StartMatchingUI ();	// Mission Stage
        }

        // List.Find returns 0 when no element matches, so CheckBossAppearance runs when
        // iStageIndex is not in lstConfirmMSConversation. IsBossNPCBattle is cleared after that
        // call, before the NPC battle starts.
        if (lstConfirmMSConversation.Find(FindStageIndex) == 0) {
            CheckBossAppearance();
        }

        IsBossNPCBattle = false;

        AlternativeNPCBattle ();
    }

    /// <summary>
    /// Predicate for the Find call above, comparing against the current iStageIndex.
    /// </summary>
    private bool FindStageIndex(int i)
    {
        return i == iStageIndex;
    }

    public void StartMission() {
        BattleType = BattleTypeTAG.Mission;
        AppointBattleFlag = false;
        IsSingleGameMode = true;

        // IsSingleGameMode was set just above, so the CommandLoading status change is always
        // recorded and sent.
        if (IsSingleGameMode) {
            NotifyChageStatusIndex = (int)GameStatusTAG.CommandLoading;
            global::NetworkManager.Instance.NotifyChangeStatus ((int)GameStatusTAG.CommandLoading);
        }

        PlayerLifeCount = 2;
        EnemyLifeCount = 2;
        IsAlternativeNPCGamemode = false;
        IsNeedAlternativeNPCmode = true;
        SetupMatchingRule ();
        SetupNPCBattleStats (false);

        UsedItemList.Clear ();
        // Draws an NPC level from 0 to 9 for the current EnemyAircraftID. GameStart runs last,
        // after the rule, NPC stats, enemy aircraft and matching UI are set.
        System.Random NPCLevelRand = new System.Random ();
        int NPCLevel = NPCLevelRand.Next (0, 10);
        SetEnemyAircraftID (EnemyAircraftID, NPCLevel, 0);
        BackButtonManager.Register (26, this);
        MainUI.StartMatchingUI ();
        GameStart ();
    }
}

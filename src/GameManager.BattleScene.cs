/*
 * Drives a match from setup to teardown, all through state shared on GameManager. StartTutorial
 * and AlternativeNPCBattle configure single-player battles; OnEnemyJoin sends the player's
 * aircraft, skin and machine gun, and the SetEnemy* methods store the opponent's choices.
 * ReadyCompleteForBattle leads either straight to StartBattleScene or through StartMovingScene,
 * and UpdateMovingScene, which accumulates Time.deltaTime, calls EndMovingScene and then
 * StartBattleScene after three seconds. StartBattleScene sets IsPlayingBattleScene, which blocks a
 * second start until EndBattleScene destroys missiles and aircraft, restores the lobby UI and
 * clears the environment.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GameManager : GameEventDelegate
{
	/// <summary>
	/// Index 1 builds a scripted tutorial from the "TutorialUI" prefab. Any other index builds a
	/// mission-stage battle wrapped in the in-game tutorial frame. In both branches, nothing is
	/// changed if the prefab fails to load.
	/// </summary>
	public void StartTutorial(int nInGameTutorialIndex = 1)
	{
		LogManager.ShowLogWarning("Start Tutorial Index : " + nInGameTutorialIndex);

		if (nInGameTutorialIndex == 1)
		{
			Object tutorial3DSceneInstantiator = Resources.Load("TutorialUI");
			if (tutorial3DSceneInstantiator)
			{
				// These flags are set before SetupMatchingRule and the NPC setup so that those
				// calls see a single-player tutorial.
				BattleType = BattleTypeTAG.Tutorial;

				IsSingleGameMode = true;
				IsAlternativeNPCGamemode = false;
				IsTutorial = true;

				// IsSingleGameMode was assigned just above, so status 6 is sent on every pass
				// through this branch.
				if (IsSingleGameMode)
				{
					NotifyChageStatusIndex = 6;
					NetworkManager.Instance.NotifyChangeStatus(6);
				}

				SetupMatchingRule();

				SetupNPCBattleStats(false);

				EnemyUserNickName = StringDictionary.GetString("튜토리얼NPC이름");

				UsedItemList.Clear();

				// Slots 1 and 2 are emptied and slot 4 is forced, so this tutorial's equip list
				// sent to the server is exactly the slot 4 item ID.
				EquipItemList = string.Empty;
				PlayerInfomation.Instance.EquipItem1 = -1;
				PlayerInfomation.Instance.EquipItem2 = -1;

				// Re-applies the current enemy aircraft ID with level 2 and the default skin 0,
				// which also refreshes the matching display when the 3D UI exists.
				SetEnemyAircraftID(EnemyAircraftID, 2);

				PlayerInfomation.Instance.EquipItem4 = 5000000;
				EquipItemList = PlayerInfomation.Instance.EquipItem4.ToString();

				IsGameStart = true;

                // The server start is sent before StartBattleScene(true). That call bypasses the
                // MatchingUI check, and the tutorial prefab is instantiated only after the battle
                // scene is built.
                ServerManager.Instance.GameStart("TU", EquipItemList, "TutorialNPC", 0);

				StartBattleScene(true);

				GameObject TutorialUIInstanceTemp = (GameObject)Instantiate(tutorial3DSceneInstantiator) as GameObject;
			}
		}
		else
		{
			// The frame is placed 25 units back along Z once instantiated at the end of this
			// branch.
			Vector3 transformPosition = new Vector3(0.0f, 0.0f, -25.0f);
			Object cSceneInstantiator = Resources.Load("InGameTutorialSceneFrame");
			if (cSceneInstantiator)
			{
				BattleType = BattleTypeTAG.Tutorial;

				IsSingleGameMode = true;
				IsAlternativeNPCGamemode = false;
				IsTutorial = true;

				if (IsSingleGameMode)
				{
					NotifyChageStatusIndex = 6;
					NetworkManager.Instance.NotifyChangeStatus(6);
				}

				UsedItemList.Clear();

				EquipItemList = string.Empty;

				// IsGameStart is set before the equip list is built, unlike the index 1 branch,
				// where it is set just before the server call.
				IsGameStart = true;

				// Builds a comma-joined list of the equipped items that pass their checks, ending
				// with the forced slot 4 item. With EquipItem1 = 3 and no other qualifying slots,
				// the list becomes ",3,5000000". With none qualifying, it is just "5000000",
				// because bInsertedEquip stays false.
				bool bInsertedEquip = false;
				if (PlayerInfomation.Instance.EquipItem1 > 0)
				{
					bInsertedEquip = true;
					EquipItemList += ",";
					EquipItemList += PlayerInfomation.Instance.EquipItem1.ToString();
				}
				if (PlayerInfomation.Instance.EquipItem2 > 0)
				{
					bInsertedEquip = true;
					EquipItemList += ",";
					EquipItemList += PlayerInfomation.Instance.EquipItem2.ToString();
				}
				// Slot 3 uses a different threshold from slots 1 and 2: it is included only when
				// its ID is above 5000000, not above 0.
				if (PlayerInfomation.Instance.EquipItem3 > 5000000)
				{
					bInsertedEquip = true;
					EquipItemList += ",";
					EquipItemList += PlayerInfomation.Instance.EquipItem3.ToString();
				}
				PlayerInfomation.Instance.EquipItem4 = 5000000;
				EquipItemList += ((bInsertedEquip ? "," : string.Empty) + PlayerInfomation.Instance.EquipItem4.ToString());

				// The stage index is stored in iStageIndex before SetupMatchingRule and
				// CalcGearCostForMissionStage, which run next.
				int missionStageIndex = 100001;
                iStageIndex = missionStageIndex;

				SetupMatchingRule();

				CalcGearCostForMissionStage();

				// The field list is refilled from the stage data rather than assigned, so it holds
				// its own copy of the stage's NPC indices.
				lstNPCIndex.Clear();
				
				foreach (int index in DataTable.Instance.m_dicMissionStageData[missionStageIndex].lstNPCIndex)
				{
					lstNPCIndex.Add(index);

				}

				// The first NPC of the stage becomes the opponent. The stage's NPC list must not
				// be empty.
				CurrentNpcID = DataTable.Instance.m_dicMissionStageData[missionStageIndex].lstNPCIndex[0];

				//인게임 튜토리얼을 위해서 강제적으로 넣어준다.
				SetPlayerEquipSkinLevelData(PlayerInfomation.Instance.EquipAircraft, PlayerInfomation.Instance.EquipSkin);
				
				// The player's skin level data is set first, then the NPC stats are derived from
				// CurrentNpcID.
				SetupNPCBattleStatsByIndex(CurrentNpcID);

				// Only the local stage index and the enemy nickname change here. Index 2 keeps
				// stage 100001, indices 3 and 4 switch to 100002, and any other index keeps 100001
				// with the nickname unchanged. The NPC list and stats above were already taken
				// from 100001, so the switch affects only the pilot resource and face sprite
				// looked up below.
				switch (nInGameTutorialIndex)
				{
					case 2:
						{
							missionStageIndex = 100001;
							EnemyUserNickName = StringDictionary.GetString("정찰병");
						}
						break;
					case 3:
					case 4:
						{
							missionStageIndex = 100002;
							EnemyUserNickName = StringDictionary.GetString("전투병");
						}
						break;
				}

				string opponentPilotResource = string.Empty;

				// If the stage is missing, the pilot resource stays empty and EnemyPilotCardSprite
				// keeps its previous value. The sprite is set only when the stage's first NPC also
				// exists in the NPC table.
				if (DataTable.Instance.m_dicMissionStageData.ContainsKey(missionStageIndex))
				{
					opponentPilotResource = DataTable.Instance.m_dicMissionStageData[missionStageIndex].strPilotResource;

					int nNpcIndex = DataTable.Instance.m_dicMissionStageData[missionStageIndex].lstNPCIndex[0];
					if (DataTable.Instance.m_mapNpcData.ContainsKey(nNpcIndex))
					{
						EnemyPilotCardSprite = DataTable.Instance.m_mapNpcData[nNpcIndex].FaceslotResource;
					}
				}

                ServerManager.Instance.GameStart("TU", EquipItemList, "TutorialNPC", 0);

				StartBattleScene(true);

				GameObject InGameTutorialSceneFrameTemp = (GameObject)Instantiate(cSceneInstantiator) as GameObject;
				InGameTutorialSceneFrameTemp.transform.localPosition = transformPosition;

				// The frame component is reset with the first tutorial event for this index and
				// the opponent pilot resource chosen above.
				InGameTutorialSceneFrame cInGameTutorialSceneFrame = InGameTutorialSceneFrameTemp.GetComponent<InGameTutorialSceneFrame>();
				InGameEventFrame FirstTutorial = InGameTutorialSceneFrame.CreateInGameTutorialFrame(nInGameTutorialIndex);
				cInGameTutorialSceneFrame.Reset(FirstTutorial, opponentPilotResource);

				// Gathers the text of dictionary entries 4000 through 4029 (30 entries), plus "j",
				// into one string. The font then places these characters in its texture ahead of
				// use, and MarkAsDirty is called after the request.
				string neededString = "j";
				for (int i = 4000; i < 4030; i++)
				{
					neededString += StringDictionary.GetString(i);
				}
				DynamicFont.dynamicFont.RequestCharactersInTexture(neededString, DynamicFont.size, DynamicFont.dynamicFontStyle);
				DynamicFont.MarkAsDirty();
			}
		}
	}

	/// <summary>
	/// Sets up a single-player battle against an NPC and then calls GameStart. Outside mission
	/// stages it uses generic NPC stats and turns on alternative NPC mode. In a mission stage it
	/// uses the stage's NPC list and the current fighter slots.
	/// </summary>
	public void AlternativeNPCBattle()
	{
		// SoloPlay with Alternative NPC Battle
		AppointBattleFlag = false;
		IsSingleGameMode = true;
		CurrentEnemyUserID = "ALTERNATIVE_NPC";
		
		if (IsSingleGameMode)
		{
			NotifyChageStatusIndex = 6;
			NetworkManager.Instance.NotifyChangeStatus(6);
		}

		// The check relies on BattleType already being set by the caller. This method does not
		// change it.
		if (BattleType != BattleTypeTAG.MissionStage)
		{
			SetupNPCBattleStats(true);

			IsAlternativeNPCGamemode = true;
		}
		else
		{
			MissionStageData cMissionStageData = DataTable.Instance.m_dicMissionStageData[iStageIndex];

			// Starting from null works because C# string concatenation treats null as empty. A
			// stage list of [7, 8, 9] produces "7,8,9".
			CurrentEnemyUserID = null;

			// This local list comes from the stage data. It hides the lstNPCIndex field that
			// StartTutorial fills, and leaves that field untouched.
			List<int> lstNPCIndex = cMissionStageData.lstNPCIndex;

			for (int i = 0; i < lstNPCIndex.Count; i++)
			{
				if (0 < i)
				{
					CurrentEnemyUserID += ",";
				}
				CurrentEnemyUserID += lstNPCIndex[i];
			}

			// CurEnemyFighterSlotIndex must be a valid index into the stage's NPC list. The player
			// side likewise uses CurPlayerFighterSlotIndex into the per-slot aircraft and skin
			// arrays.
			CurrentNpcID = cMissionStageData.lstNPCIndex[CurEnemyFighterSlotIndex];

			SetPlayerEquipSkinLevelData(PlayerInfomation.Instance.arEquipAircraft[CurPlayerFighterSlotIndex], PlayerInfomation.Instance.arEquipSkin[CurPlayerFighterSlotIndex]);

			SetupNPCBattleStatsByIndex(CurrentNpcID);

			IsAlternativeNPCGamemode = false;
		}

		// The used-item list is emptied in both branches before GameStart.
		UsedItemList.Clear();
		
		GameStart();
	}
	
	/// <summary>
	/// Runs when an opponent joins. It sends the user infos and then the player's aircraft, skin
	/// and machine gun selections. Each selection carries a combined upgrade level taken from the
	/// inventory entry.
	/// </summary>
	public void OnEnemyJoin()
	{
		DisplayLog("GameManager.OnEnemyJoin()");
		
		SendUserInfos();

		// 카운트다운 준비
		IsEnemyReadyForBattle = false;
		
		// 비행기 선택 초기화
		Invenitem equippedAircraft = new Invenitem();
		// The equipped aircraft must be a key of the inventory. The level sent is HPLevel plus
		// MOVLevel, so HP 3 and MOV 2 give 5.
		equippedAircraft = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipAircraft];
		NetworkManager.NotifySelectAircraft(PlayerInfomation.Instance.EquipAircraft, equippedAircraft.HPLevel + equippedAircraft.MOVLevel);
	
		// 비행기 스킨 초기화
		int skinIndex = 0;
		CItemFighter planeData = new CItemFighter();
		planeData = DataTable.Instance.m_mapItemFighter[PlayerInfomation.Instance.EquipAircraft];

		// The skin index sent stays 0 unless the equipped skin appears in this aircraft's skin
		// list. A skin that belongs to another aircraft therefore falls back to 0.
		for (int i = 0; i < planeData.SkinData.Count; i++)
		{
			if (planeData.SkinData[i].Index == PlayerInfomation.Instance.EquipSkin)
			{
				skinIndex = PlayerInfomation.Instance.EquipSkin;
			}
		}
		NetworkManager.NotifySelectAircraftSkin(PlayerInfomation.Instance.EquipAircraft, equippedAircraft.MOVLevel + equippedAircraft.HPLevel, skinIndex);


		// 머신건 초기화
		Invenitem equippedTurret = new Invenitem();
		// When the equipped turret is missing from the inventory, the stats of inventory item
		// 2000000 are used instead. The ID sent is still EquipTurret.
		if (PlayerInfomation.Instance.Inven.ContainsKey(PlayerInfomation.Instance.EquipTurret))
		{
			equippedTurret = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipTurret];
		}
		else
		{
			equippedTurret = PlayerInfomation.Instance.Inven[2000000];
		}
		// The second value is the sum of the two turret levels and the third is TDDMGLevel alone,
		// matching SetPlayerMachinegunID.
		NetworkManager.NotifySelectMachinegun(PlayerInfomation.Instance.EquipTurret,equippedTurret.TDDMGLevel + equippedTurret.CDGLevel, equippedTurret.TDDMGLevel);
	}
	
	public void OnEnemyLeave()
	{
		if (EnableGameMessage)
		{
			// The trace text is appended before the call, so it appears in GameMessage even if
			// GameOver does not return normally.
			GameMessage += "OnEnemyLeave() -> GameManager.Instance.GameOver(true, true, false);\n";
		}
		
		GameManager.Instance.GameOver(true, true, false);
	}
	
	/// <summary>
	/// Sends a machine gun selection only for IDs present in the turret table. The ID must also be
	/// a key of the player's inventory, which is indexed here without a check.
	/// </summary>
	public void SetPlayerMachinegunID(int nMachinegunID)
	{
		if (DataTable.Instance.m_mapTurretData.ContainsKey(nMachinegunID))
		{
			Invenitem equippedTurret = PlayerInfomation.Instance.Inven[nMachinegunID];
			NetworkManager.NotifySelectMachinegun(nMachinegunID, equippedTurret.TDDMGLevel + equippedTurret.CDGLevel, equippedTurret.TDDMGLevel);
		}
		else
		{
			return;
		}
	}
	
	public void SetPlayerMissileID(int nMissileID, int nMissileCount)
	{
		NetworkManager.NotifySelectMissile(nMissileID, nMissileCount);
	}

	/// <summary>
	/// Stores the opponent's aircraft, level and skin. A level of 0 or less keeps the previous
	/// EnemyAircraftLevel, while the skin is always overwritten. The matching screen is updated
	/// only when the 3D UI exists.
	/// </summary>
	public void SetEnemyAircraftID(int nAircraftID, int nAirCraftLevel = 2, int skinIndex = 0)
	{
		DisplayLog("SetEnemyAircraftID(" + nAircraftID + "," + nAirCraftLevel + "," + skinIndex + ")");
		EnemyAircraftID = nAircraftID;
		
		if (nAirCraftLevel > 0)
		{
			EnemyAircraftLevel = nAirCraftLevel;
		}
		
		// SetupEnemyAircraft reads this field when choosing the skin's asset bundle, so the skin
		// must be set before the battle scene starts.
		EnemyAircraftSkin_ = skinIndex;

		if (MainUI.Main3DUI != null)
		{
			MainUI.Main3DUI.MatchingEnemyAircraftDisplayStage.ChangeAircraft(EnemyAircraftID, skinIndex);
		}
			
	}

	public void SetEnemyOSType(string Os)
	{
		DisplayLog("SetEnemyOSType(" + Os + ")");
		EnemyOSType_ = Os;
	}
	
	public void SetEnemyMachinegunID(int nMachinegunID, int nTurretLevel, int nBulletLevel)
	{
		EnemyMachinegunID = nMachinegunID;
		EnemyTurretLevel = nTurretLevel;
		EnemyBulletLevel = nBulletLevel;
	}
	
	public void SetEnemyMissileID(int nMissileID, int nMissileCount)
	{
		EnemyMissileID = nMissileID;
		EnemyMissileCount = nMissileCount;
	}
	
	
	/// <summary>
	/// In single-player mode, the UI switches to ready and the battle starts according to battle
	/// type. In networked mode, the first call sends a ready request and later calls do nothing,
	/// because IsPlayerReadyForBattle is already set.
	/// </summary>
	public void ReadyCompleteForBattle()
	{
		if (IsCurrentSingleGameMode)
		{
			this.MainUI.MatchingUI.StartReadyCompleteUI();
			this.MainUI.MatchingUI.VSText.gameObject.SetActive(false);
			
			if (SoundManager.Instance)
			{
				SoundManager.Instance.Play("ChallengeClick");
			}

			IsPlayerReadyForBattle = true;

			if(BattleType == BattleTypeTAG.MissionStage)
			{
				// The battle starts without consuming a life when server time falls in either
				// window, bounds included. For example, with window 1 from 100 to 200, a time of
				// 200 qualifies.
				if(UnlimiteStartTime1 <= ServerManager.Instance.GetServerTime() && ServerManager.Instance.GetServerTime() <= UnlimiteEndTime1
					|| UnlimiteStartTime2 <= ServerManager.Instance.GetServerTime() && ServerManager.Instance.GetServerTime() <= UnlimiteEndTime2)
				{
					StartBattleScene(false);
				}
				else
				{
					// Outside the windows, the battle starts only when MissionStageCalcLife
					// returns true. Otherwise the player stays flagged ready on the matching
					// screen and no battle starts.
					if(ServerManager.Instance.MissionStageCalcLife())
					{
						StartBattleScene(false);
					}
					else
					{
						return;
					}
				}
			}
			else
			{
				// In alternative NPC mode nothing starts here, so the battle must be started by
				// another path.
				if (IsAlternativeNPCGamemode == false)
				{
					StartMovingScene();
				}
			}
		}
		else
		{
			if (IsPlayerReadyForBattle == false)
			{
				this.MainUI.MatchingUI.StartReadyCompleteUI();
				this.NetworkManager.RequestBattleGameReady();
				IsPlayerReadyForBattle = true;
				
				if (SoundManager.Instance)
				{
					SoundManager.Instance.Play("ChallengeClick");
				}
			}
		}
	}
	
	public void OnEnemyReadyCompleteForBattle()
	{
		this.MainUI.MatchingUI.StartEnemyReadyCompleteUI();
		IsEnemyReadyForBattle = true;
	}
	
	public void OnEnemyRetreateForBattle()
	{
		LogManager.ShowLogWarning("OnEnemyRetreateForBattle() ::  NetworkManager.Instance.RequestBattleResult");

		// The player is reported as the winner, and the flag is set after the request is sent.
		this.NetworkManager.RequestBattleResult(true, true, false);
		IsWinByEnemyRetreat = true;
	}
	
	/// <summary>
	/// Guarded by IsPlayingMovingScene, so repeated calls do not restart the timer. Both sides are
	/// marked ready and the enemy's aircraft starts moving at once.
	/// </summary>
	public void StartMovingScene()
	{	
		if (EnableGameMessage)
		{
			GameMessage += "StartMovingScene()\n";
		}
        
		if (IsPlayingMovingScene == false)
		{
			IsPlayingMovingScene = true;
			ElapsedMovingSceneTime = 0.0f;

			IsEnemyReadyForBattle = true;
			IsPlayerReadyForBattle = true;
			
			MainUI.Main3DUI.MatchingEnemyAircraftDisplayStage.Move();
		}
	}
	
	/// <summary>
	/// Does nothing until StartMovingScene runs. From 1 to 3 seconds the player's aircraft is told
	/// to move on every call. Past 3 seconds the moving scene ends and the battle starts; at about
	/// 60 frames per second this happens after roughly 180 calls.
	/// </summary>
	public void UpdateMovingScene()
	{
		if (IsPlayingMovingScene)
		{
			ElapsedMovingSceneTime += Time.deltaTime;
		
			// 3초간 이동
			if (ElapsedMovingSceneTime > 3.0f)
			{
				// Both single-player paths call StartBattleScene(false). They differ only in
				// GamePlayCount, which is incremented after the start in alternative NPC mode and
				// left alone otherwise. Networked play increments it before ending the scene.
				if (IsCurrentSingleGameMode)
				{
					EndMovingScene();
						
					// NPC와 PvP 플레이가 구분되어 있지 않을 때는 고대전장에서 들어온 것이므로 해당 플래그는 항상 false이다.
					if (IsAlternativeNPCGamemode == false)
					{
						StartBattleScene(false);
					}
					else
					{
						StartBattleScene(false);
						GamePlayCount++;
					}
				}
				else
				{	
					GamePlayCount += 1;
						
					EndMovingScene();
					StartBattleScene(false);
				}
			}
			else if (ElapsedMovingSceneTime > 1.0f)
			{
				MainUI.Main3DUI.MatchingPlayerAircraftDisplayStage.Move();
			}
		}
	}

	/// <summary>
	/// Stops both display stages only while the moving scene runs. ReadyCountdownTime is reset to
	/// 10 on every call, including when no moving scene was active.
	/// </summary>
	public void EndMovingScene()
	{
		if (EnableGameMessage)
		{
			GameMessage += "EndMovingScene()\n";
		}
        
		if (IsPlayingMovingScene)
		{
			IsPlayingMovingScene = false;
			ElapsedMovingSceneTime = 0.0f;
			
			MainUI.Main3DUI.MatchingPlayerAircraftDisplayStage.Stop();
			MainUI.Main3DUI.MatchingEnemyAircraftDisplayStage.Stop();
		}

		ReadyCountdownTime = 10.0f;
	}

	/// <summary>
	/// Linear search over the app friends; the first matching unique ID wins. Returns null when no
	/// friend matches, so callers must handle null.
	/// </summary>
	public string GetAppFriendNickName(string UserID)
	{
		foreach (SocialManager.SocialUserInfo info in SocialManager.AppFriendInfoDictionary.Values)
		{
			if (info.UserUniqueID == UserID)
			{
				return info.NickName;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Builds the battle only from the matching screen or for a tutorial, and only once.
	/// IsPlayingBattleScene stays set until EndBattleScene clears it. Statistics, material effects,
	/// boosts, timers and ready flags are all reset so nothing carries over from the previous
	/// battle.
	/// </summary>
	public void StartBattleScene(bool isTutorial = false)
	{
		if (MainUI.CurrentActiveUI == "MatchingUI" || isTutorial)
		{
			if (IsPlayingBattleScene == false)
			{
                // Back navigation is hidden and frozen for the battle. EndBattleScene thaws it.
                BackButtonManager.OnHide();
                BackButtonManager.Freeze();

				CrittercismInit.SetLeaveBreadcrumb("Start of Battle");
				BuildBattleUI();
				
				if (EnableGameMessage)
				{
					GameMessage += "StartBattleScene()\n";
				}
				
				MainUI.gameObject.SetActive(false);
                
				PlayerFireCount = 0;
				PlayerHitCount = 0;
				
				EnemyFireCount = 0;
				EnemyHitCount = 0;

				PlayerMissileFireCount = 0;
				PlayerMissileMissCount = 0;
				PlayerMissileHitCount = 0;
				
				PlayerMissCount = 0;
				
				EnemyDamagedTrunkByBulletCount = 0;
				EnemyDamagedTrunkByMissile = false;
				
				EnemyDamagedWingsByBulletCount = 0;
				EnemyDamagedWingsByMissile = false;
				
				EnemyFinalDamagedByBullet = false;
				EnemyFinalDamagedByMissile = false;

				IsRenewalOfBestScore = false;
                

				SumPlayerTurretACCDamage = 0;
				SumPlayerMissileACCDamage = 0;
				SumEnemyTurretACCDamage = 0;
				SumEnemyMissileACCDamage = 0;		
                
				
				BattleUI.ResetUI(isTutorial);
				
				BattleUI.Show();
				
				// Random.Range with integers excludes the upper bound, so the index runs from 0 to
				// Count - 1. When Count is 0, it returns 0 and SetupEnvironment ignores that
				// index.
				SetupEnvironment(Random.Range(0, EnvironmentSettings.Count));
				
				MaterialApplier.GlobalAircraftDotDamageMode = false;

				MaterialApplier.GlobalAircraftWeakStateMode = false;
				
				MaterialApplier.GlobalAircraftOilEffectMode = false;
				
				MaterialApplier.GlobalAircraftBerserkStateMode = false;
				
				MaterialApplier.GlobalCoolGaugeMode = false;

				MaterialApplier.GlobalHeatIntensity = 0.0f;
				
				// Ver2.7 _ PVP전/배틀중/배틀후 브금 넣기
				if (SoundManager.Instance)
				{
					SoundManager.Instance.Play("PvpBGM");
				}	
					
				
				// Both rigs are zeroed before the aircraft are parented to them, so each new
				// aircraft starts at the rig origin.
				Dodger.transform.position = Vector3.zero;
				Dodger.transform.rotation = Quaternion.identity;
				Chaser.transform.position = Vector3.zero;
				Chaser.transform.rotation = Quaternion.identity;

                if (DodgerController)
                {
                    DodgerController.TurnSpeed = 40;
                    DodgerController.TurnCycleTime = 3f;
                    DodgerController.IsUsingRollTurnDodge = false;
                    DodgerController.RollTurnPower = 200f;
                }
				
				if (this.ChaserController)
				{
					ChaserController.TurnSpeed = 40;
				}
				
				
				
				// The player is always the chaser and the enemy always the dodger in this setup.
				// The enemy's guns and missiles therefore face backwards and target the Chaser
				// rig.
				bool isPlayerChaser = true;
				bool isEnemyChaser = !isPlayerChaser;
				
				// 적 비행기 세팅을 먼저 하게 되면 플레이어 비행기 세팅시 NPC 정보가 날라가버린다.
				SetupEnemyAircraft(isEnemyChaser, EnemyAircraftID);

				// In a mission stage, the player's aircraft comes from the current fighter slot
				// rather than the single equipped aircraft. The turret is the equipped one in both
				// cases.
				if (BattleType != BattleTypeTAG.MissionStage)
				{
					SetupPlayerAircraft(isPlayerChaser, PlayerInfomation.Instance.EquipAircraft, PlayerInfomation.Instance.EquipTurret);
				}
				else
				{
					SetupPlayerAircraft(isPlayerChaser, PlayerInfomation.Instance.arEquipAircraft[CurPlayerFighterSlotIndex], PlayerInfomation.Instance.EquipTurret);
				}

				// The battle's mission (its achievement and reward) starts with the player's weapons known.
				if (BattleUI.MissionUI) BattleUI.MissionUI.MissionStart(isTutorial);

				// NPC stats are applied only after both aircraft exist. Networked games clear the
				// enemy turret HP bars instead of resetting them.
				if (IsSingleGameMode)
				{
					ApplyNPCBattleStats(IsAlternativeNPCGamemode);

					BattleUI.ResetEnemyTurretHPBarList();
				}
				else
				{
					BattleUI.ClearEnemyTurretHPBarList();
				}
				
				DeactivatePlayerWeapons();
				
				// The dodger starts 20 units ahead of the chaser along world Z.
				Dodger.transform.position = Vector3.forward * 20.0f;
				Chaser.transform.position = Vector3.zero;
				
				BoostTime = 0.0f;
				BoostRatio = 1.0f;
				IsUsingBoost = false;
				
				EnemyBoostTime = 0.0f;
				EnemyBoostRatio = 1.0f;
				IsEnemyUsingBoost = false;
				
				UpdateTurnSpeed();

				VicRewardItem = false;

				IsPlayingBattleScene = true;
				
				IsFightingOnBattle = true;
				
				// The pre-battle countdown restarts from 4 with PrevCount at 0, and
				// ReadyCountdownTime returns to 10 for the next match.
				CountdownTime = 4f;
				PrevCount = 0;
				
				BattleElapsedTime = 0.0f;
				
				IsPlayerReadyForBattle = false;
				IsEnemyReadyForBattle = false;
				
				ReadyCountdownStarted = false;
				ReadyCountdownTime = 10.0f;
				
				IsWinByEnemyRetreat = false;
				
				IsTurretFiring = false;
				
				MainUI.DestroyDynamicMainUI();

				if (EnableEffectSound)
				{
					if (EngineNoiseSound)
					{
						EngineNoiseSound.SetActive(true);
					}
				}

				// Game-end info is saved with false at the start of each battle.
				SaveGameEndInfo(false);
			}
		}
	}
	
	/// <summary>
	/// Runs only while a battle is active. It removes every object tagged "Missile" or
	/// "EnemyMissile", clears both aircraft, hides the rigs, returns to the main UI and lobby
	/// music, and then frees memory. In single-player mode status 1 is sent.
	/// </summary>
	public void EndBattleScene()
	{
		// 전투장에서 나가는 시점이 결과값을 서버에 올려놓고 작업을 해야 하므로
		// 이 시점에는 대전을 신청하지 못하도록 UI를 막아놓는다.
		if (IsPlayingBattleScene)
		{
			BackButtonManager.Thaw();

			if (EnableGameMessage)
			{
				GameMessage += "EndBattleScene()\n";
			}
			
			// Missiles are found by tag, so any missile prefab without one of these two tags
			// survives the cleanup.
			GameObject[] foundMissiles = GameObject.FindGameObjectsWithTag("Missile");
			foreach (GameObject missile in foundMissiles)
			{
				DestroyObject(missile);
			}
			GameObject[] foundEnemyMissiles = GameObject.FindGameObjectsWithTag("EnemyMissile");
			foreach (GameObject missile in foundEnemyMissiles)
			{
				DestroyObject(missile);
			}
			
			// Both flags are cleared before the UI is rebuilt, so anything checking them during
			// BuildMainUI sees the battle as over.
			IsPlayingBattleScene = false;
			IsFightingOnBattle = false;

			// 기본 UI로 돌아감
			this.MainUI.BuildMainUI();
			
			ClearPlayerAircraft(true);
			ClearEnemyAircraft(true);
			
			Dodger.SetActive(false);
			Chaser.SetActive(false);
				
			if (IsSingleGameMode)
			{
				NetworkManager.Instance.NotifyChangeStatus(1);
				NotifyChageStatusIndex = 1;
			}

			this.MainUI.Show();

			if (this.BattleUI)
			{
				this.BattleUI.Hide();
			}
			
			ClearEnvironment();
			
			//앱을 끄지 않고 다시 들어올 경우 회전못하는 증상 방지를 위한 코드
			MaterialApplier.GlobalAircraftDotDamageMode = false;
			MaterialApplier.GlobalAircraftWeakStateMode = false;
			MaterialApplier.GlobalAircraftOilEffectMode = false;
			MaterialApplier.GlobalAircraftBerserkStateMode = false;
			MaterialApplier.GlobalCoolGaugeMode = false;
			MaterialApplier.GlobalHeatIntensity = 0.0f;
			
			// Ver2.7 _ PVP전/배틀중/배틀후 브금 넣기
			if (SoundManager.Instance)
			{
				SoundManager.Instance.Play("LobbyBGM");
			}	
			
			// The battle UI is destroyed before GC.Collect and Resources.UnloadUnusedAssets, so
			// its assets are no longer referenced when the unload runs.
			DestroyBattleUI();
			System.GC.Collect();
			Resources.UnloadUnusedAssets();
		
			if (EngineNoiseSound)
			{
				EngineNoiseSound.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Loads the skybox material and the two cube maps from the "Skybox" bundle and copies the sun
	/// intensity and sky rotation. An index outside the list leaves all previous environment values
	/// in place.
	/// </summary>
	private void SetupEnvironment(int environmentSettingIndex)
	{
		if (environmentSettingIndex >= 0 && environmentSettingIndex < EnvironmentSettings.Count)
		{
			int finalEnvironmentSettingIndex = environmentSettingIndex;
			
			CurrentEnvironmentSettingIndex = finalEnvironmentSettingIndex;
			
			RenderSettings.skybox = (Material)LoadResourceOfAssetBundle("Skybox", EnvironmentSettings[finalEnvironmentSettingIndex].SkyboxMaterialName);

			DisplayLog("SkyboxMaterialName:" + EnvironmentSettings[finalEnvironmentSettingIndex].SkyboxMaterialName);

			CurrentSkyboxDiffuseCubeMap = (Cubemap)LoadResourceOfAssetBundle("Skybox", EnvironmentSettings[finalEnvironmentSettingIndex].SkyboxDiffCubeMapName);

			CurrentSkyboxSpecularCubeMap = (Cubemap)LoadResourceOfAssetBundle("Skybox", EnvironmentSettings[finalEnvironmentSettingIndex].SkyboxSpecCubeMapName);
			
			CurrentSunIntensity = EnvironmentSettings[finalEnvironmentSettingIndex].SunIntensity;
			CurrentSkyRotation = EnvironmentSettings[finalEnvironmentSettingIndex].SkyRotation;
		}
		else
		{
			return;
		}
	}
	
	/// <summary>
	/// Restores the values used outside battle: index -1, no skybox or cube maps, sun intensity 1
	/// and sky rotation 0.
	/// </summary>
	private void ClearEnvironment()
	{
		CurrentEnvironmentSettingIndex = -1;
		
		RenderSettings.skybox = null;

		CurrentSkyboxDiffuseCubeMap = null;

		CurrentSkyboxSpecularCubeMap = null;

		CurrentSunIntensity = 1.0f;
		CurrentSkyRotation = 0.0f;
	}
	
	/// <summary>
	/// Picks an asset name, instantiates the enemy aircraft under the chosen rig and wires HP,
	/// guns, missile launcher and bullets from the Enemy* fields. EnemyMaxHP, EnemyMissileID,
	/// EnemyMissileCount, EnemyMachinegunID and EnemyBulletLevel must be set before the call.
	/// </summary>
	private void SetupEnemyAircraft(bool isChaser, int aircraftID)
	{
		if (EnableGameMessage)
		{
            GameMessage += "SetupEnemyAircraft( ";
			if (isChaser)
			{
                GameMessage += "Chaser, FighterID: ";
			}
			else
			{
                GameMessage += "Dodger, FighterID: ";
			}
			GameMessage += aircraftID;
            GameMessage += " )\n";
		}

		// 출고가 1000000인 기체의 리소스 네임을 기본으로 배정
		string sAssetBundleName = "fighter_01_a_enemy";
		// The resource is chosen in order. A known fighter ID uses its own resource, replaced by
		// the skin's resource when the enemy skin is in that fighter's skin list. An ID that is
		// itself a skin key uses the skin's resource. Anything else uses fighter 1000000's
		// resource.
		if (DataTable.Instance.m_mapItemFighter.ContainsKey(aircraftID))
		{
			sAssetBundleName = DataTable.Instance.m_mapItemFighter[aircraftID].EResource;

			if (EnemyAircraftSkin != 0)
			{
				if (DataTable.Instance.m_AllSkinData.ContainsKey(EnemyAircraftSkin_) && DataTable.Instance.m_mapItemFighter[aircraftID].SkinData.Count > 0)
				{
					for (int i = 0; i < DataTable.Instance.m_mapItemFighter[aircraftID].SkinData.Count; i++)
					{
						if (DataTable.Instance.m_mapItemFighter[aircraftID].SkinData[i].Index == EnemyAircraftSkin_)
						{
							sAssetBundleName = DataTable.Instance.m_AllSkinData[EnemyAircraftSkin_].EResource;
						}	
					}
				}
			}
		}
		else if (DataTable.Instance.m_AllSkinData.ContainsKey(aircraftID))
		{
			sAssetBundleName = DataTable.Instance.m_AllSkinData[aircraftID].EResource;
		}
		else
		{
			sAssetBundleName = DataTable.Instance.m_mapItemFighter[1000000].EResource;
			
		}

		// for DEBUG
		if (TestFighterResourceNameIndex_ > 0)
		{
			sAssetBundleName = TestFighterResourceName_[TestFighterResourceNameIndex_] + "_enemy";
		}
		
		Object cAircraft = LoadResourceOfAssetBundle("Fighter", sAssetBundleName);

		// If the chosen bundle asset does not load, "fighter_01_a_enemy" is loaded instead. That
		// fallback is assumed to exist, because the result is instantiated without another check.
		if (cAircraft == null)
		{
			cAircraft = LoadResourceOfAssetBundle("Fighter", "fighter_01_a_enemy");
			if (EnableGameMessage)
			{
				GameMessage += "SetupEnemyAircraft() - There is No Resource[ " + sAssetBundleName + " ]\n";
			}
		}

		EnemyAircraft = (GameObject)Instantiate(cAircraft);
		
		// Parenting to the rig with zero local position and rotation makes the aircraft follow the
		// Chaser or Dodger transform exactly.
		EnemyAircraft.transform.parent = (isChaser ? Chaser.transform : Dodger.transform);
		EnemyAircraft.transform.localPosition = Vector3.zero;
		EnemyAircraft.transform.localRotation = Quaternion.identity;
		
		AirCraft aircraftScript = EnemyAircraft.GetComponent<AirCraft>();
		if (aircraftScript)
		{
			EnemyAircraftScript = aircraftScript;
			
			aircraftScript.GameManager = this;
			
			aircraftScript.IsPlayerAirCraft = false;
			
			aircraftScript.AirCraftHP_UISlider = this.BattleUI.EnemyHPBarUI;
			aircraftScript.AirCraftHP_UILabel = this.BattleUI.EnemyHPLabelUI;
			// HP is floored at 1 after truncation, so an EnemyMaxHP of 0.7 becomes 1. Current and
			// max HP start equal.
			aircraftScript.AirCraftHP = aircraftScript.AirCraftMaxHP = Mathf.Max(1, (int)EnemyMaxHP);

            Debug.Log("Enemy Hp:" + aircraftScript.AirCraftHP);
			
			aircraftScript.AirCraftOriginalMaxHP = Mathf.Max(1, (int)EnemyOriginalMaxHP);
			
			aircraftScript.IsChaser = isChaser;
			
			aircraftScript.DamageReset();
			
			// EnemyMissileID must be a key of the missile table, since it is read without a check.
			// The data is shared by both branches below.
			CItemMissile cItemMissile = DataTable.Instance.m_mapItemMissile[EnemyMissileID];
			
			// A chasing enemy fires its front guns at the dodger. A dodging enemy fires its back
			// guns at the chaser. Apart from the guns and the target, both branches configure the
			// launcher identically.
			if (isChaser)
			{
				aircraftScript.FrontLeftGun.SetActive(true);
				aircraftScript.FrontRightGun.SetActive(true);
				
				EnemyLeftTurretScript = aircraftScript.FrontLeftGun.GetComponent<Machinegun>();
				EnemyRightTurretScript = aircraftScript.FrontRightGun.GetComponent<Machinegun>();
				
				EnemyLeftTurretScript.Target = Dodger;
				EnemyRightTurretScript.Target = Dodger;
				
				EnemyLeftGunFireScript = EnemyLeftTurretScript.LeftGunFire;
				EnemyRightGunFireScript = EnemyRightTurretScript.RightGunFire;
				
				MissileLauncher cMissileLauncher = aircraftScript.MissileLauncher.GetComponent<MissileLauncher>();

				cMissileLauncher.SpecialMissileID = EnemyMissileID;
				cMissileLauncher.IsEnemyMissileLauncher = true;
				cMissileLauncher.IsChaserMissileLauncher = isChaser;
				cMissileLauncher.Target = Dodger;
				cMissileLauncher.SetSpecialMissileResource(cItemMissile.PResource, cItemMissile.EResource);
				
				cMissileLauncher.SpecialMissileCount = EnemyMissileCount;
				// Table values are scaled by 0.01 or 0.001 into ratios. For example, an MDPct of
				// 150 gives a damage ratio of 1.5, and a DotDuration of 2000 gives 2.0.
				cMissileLauncher.SpecialMissileDamageRatio = 0.01f * (float)cItemMissile.MDPct;
				cMissileLauncher.SpecialMissileAdditionalDamage = (int)(cItemMissile.MDAdd);
				cMissileLauncher.SpecialMissileDotDamage = 0.01f * (float)cItemMissile.DotDmg;
				cMissileLauncher.SpecialMissileDotDuration = 0.001f * cItemMissile.DotDuration;
				cMissileLauncher.SpecialMissileMovementDown = 0.01f * (float)cItemMissile.MDown;
				cMissileLauncher.SpecialMissileMovementDownDuration = 0.001f * (float)cItemMissile.MDownD;
				// The oil effect is on only for one specific missile index.
				cMissileLauncher.SpecialMissileHasOilEffect = DataTable.Instance.m_mapItemMissile[EnemyMissileID].Index == 5000700;		// 응급처리(TRI : 5010700)
				cMissileLauncher.SpecialMissileIsAutoMissile = false;						// 오토는 enemy쪽에 발사할 미사일이 없다.
				
				EnemyMissileLauncherScript = cMissileLauncher;
			}
			else
			{
				aircraftScript.BackLeftGun.SetActive(true);
				aircraftScript.BackRightGun.SetActive(true);
				
				EnemyLeftTurretScript = aircraftScript.BackLeftGun.GetComponent<Machinegun>();
				EnemyRightTurretScript = aircraftScript.BackRightGun.GetComponent<Machinegun>();
				
				EnemyLeftTurretScript.Target = Chaser;
				EnemyRightTurretScript.Target = Chaser;
			
				EnemyLeftGunFireScript = EnemyLeftTurretScript.LeftGunFire;
				EnemyRightGunFireScript = EnemyRightTurretScript.RightGunFire;
				
				MissileLauncher cMissileLauncher = aircraftScript.MissileLauncher.GetComponent<MissileLauncher>();
				
				cMissileLauncher.SpecialMissileID = EnemyMissileID;
				cMissileLauncher.IsEnemyMissileLauncher = true;
				cMissileLauncher.IsChaserMissileLauncher = isChaser;
				cMissileLauncher.Target = Chaser;
				cMissileLauncher.SetSpecialMissileResource(cItemMissile.PResource, cItemMissile.EResource);
				
				cMissileLauncher.SpecialMissileCount = EnemyMissileCount;
				cMissileLauncher.SpecialMissileDamageRatio = 0.01f * (float)cItemMissile.MDPct;
				cMissileLauncher.SpecialMissileAdditionalDamage = (int)cItemMissile.MDAdd;
				cMissileLauncher.SpecialMissileDotDamage = 0.01f * cItemMissile.DotDmg;
				cMissileLauncher.SpecialMissileDotDuration = 0.001f * cItemMissile.DotDuration;
				cMissileLauncher.SpecialMissileMovementDown = 0.01f * cItemMissile.MDown;
				cMissileLauncher.SpecialMissileMovementDownDuration = 0.001f * (float)cItemMissile.MDownD;
				cMissileLauncher.SpecialMissileHasOilEffect = DataTable.Instance.m_mapItemMissile[EnemyMissileID].Index == 5000700;		// 응급처리(TRI : 5010700)
				cMissileLauncher.SpecialMissileIsAutoMissile = false;						// 오토는 enemy쪽에 발사할 미사일이 없다.
				
				EnemyMissileLauncherScript = cMissileLauncher;
			}
			
			// The extra gun lists are cleared first so guns from a previous enemy aircraft do not
			// remain. Each extra gun targets the opposite rig, and its left and right fire scripts
			// are added only when present.
			EnemyExtraTurretScriptList_.Clear();
			EnemyExtraGunFireScriptList_.Clear();
			
			foreach (GameObject ExtraGun in aircraftScript.ExtraGunList)
			{
				ExtraGun.SetActive(true);
				
				Machinegun ExtraTurret = ExtraGun.GetComponent<Machinegun>();
				ExtraTurret.Target = (isChaser ? Dodger : Chaser);
				
				EnemyExtraTurretScriptList_.Add(ExtraTurret);
				
				if (ExtraTurret.LeftGunFire)
				{
					EnemyExtraGunFireScriptList_.Add(ExtraTurret.LeftGunFire);
				}	
				
				if (ExtraTurret.RightGunFire)
				{
					EnemyExtraGunFireScriptList_.Add(ExtraTurret.RightGunFire);
				}
			}
				
			// EnemyMachinegunID is indexed without a key check. The bullet resource and level are
			// always set, but fire cycle and speed are copied from the table only outside
			// single-player mode.
			CItemTurret turretData = DataTable.Instance.m_mapTurretData[EnemyMachinegunID];
			if (turretData != null)
			{
				BulletManager.SetEnemyBulletResource(turretData.EnemyBulletResource, 1.0f);

				BulletManager.SetEnemyBulletLevel(EnemyBulletLevel);
				
				if (!IsSingleGameMode)
				{
					EnemyLeftTurretScript.FireCycle = turretData.FireCycle;
					EnemyLeftTurretScript.FireSpeed = turretData.FireSpeed;
		
					EnemyRightTurretScript.FireCycle = turretData.FireCycle;
					EnemyRightTurretScript.FireSpeed = turretData.FireSpeed;
					
					foreach (Machinegun ExtraTurret in EnemyExtraTurretScriptList_)
					{
						ExtraTurret.FireCycle = turretData.FireCycle;		
						ExtraTurret.FireSpeed = turretData.FireSpeed;
					}
				}
			}
		}
	}
}

/*
 * Builds and displays the battle stat readout for both sides, fills the shared Enemy* fields with
 * an NPC opponent's stats, pushes those stats onto the live enemy controllers and weapon scripts,
 * and sends the local user's profile, record and equipment to the network. SetupNPCBattleStats
 * derives the opponent either from the player's own gear and a matching rule or from a fixed entry
 * of an older NPC table. SetupNPCBattleStatsByIndex derives it from one given NPC row. Both end by
 * calling SetEnemyMachinegunID and SetEnemyAircraftID. ApplyNPCBattleStats only copies Enemy*
 * fields that the setup methods write, so it reflects a setup only when it runs after it.
 * DrawBattleStatsEditUI reads the same fields and scripts.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public partial class GameManager : GameEventDelegate
{
    // function: \uC8FC\uC138\uC0AC\uC6A9\uC790 \uC804\uD22C\uAE30 \uC2A4\uD399 \uC815\uBCF4 \uB514\uC2A4\uD50C\uB808\uC774 UI
    private void DrawBattleStatsEditUI()
    {
        // Layout in screen pixels. The player panel starts at x = 150, y = 150. Each label is
        // unitWidth + statsWidth = 400 wide and unitHeight = 50 high.
        int weightString = 150;                               // \uAC00\uC911\uCE58 \uAE00\uC528\uC758 \uC2DC\uC791\uC810    : fix
        int weightByte = 150;                               // \uAC00\uC911\uCE58 \uC704\uCE58 \uBC14\uC774\uD2B8        : fix
        int unitWidth = 200;
        int unitHeight = 50;
        // 150 + 200 = 350. The enemy panel is placed at weightWidth + statsWidth + 50 = 600, so it
        // sits beside the 400-wide player panel with a 50 px gap.
        int weightWidth = weightString + unitWidth;         // \uC801 \uC2A4\uD399 \uC2DC\uC791\uC810            : weightString(fix)+unitWidth(fix)
        int statsWidth = 200;
        int weightSpecByte = unitHeight;                    // \uC2A4\uD399 \uC2DC\uC791\uC810                   : fix 
        int yNewLine = unitHeight + 10;

        // 1. \uD50C\uB808\uC774\uC5B4 \uC5D8\uB9AC\uBA3C\uD2B8 \uCDE8\uD569\uC2A4\uD399
        string strPlayerStatus = "[Player Status]";

        // The player block is filled only while a player aircraft script exists; otherwise only
        // the " : NOT IN BATTLE" suffix is added to the header.
        if (null != PlayerAircraftScript)
        {
            strPlayerStatus += "\nLevel: ";   // \uB808\uBCA8 \uD45C\uC2DC\uC640 \uB808\uBCA8 \uC124\uC815\uC740 \uC194\uC9C1\uD788 \uB551\uD06C\uC2A4 \uC0C1\uC218\uC5D0 \uD55C\uD574\uC11C \uD45C\uC2DC\uB9CC \uD574\uC900\uB2E4. 
            strPlayerStatus += PlayerInfomation.Instance.Level.ToString();

            strPlayerStatus += "\nHP: ";
            strPlayerStatus += PlayerAircraftScript.AirCraftHP.ToString();
            strPlayerStatus += " / ";
            strPlayerStatus += PlayerAircraftScript.AirCraftMaxHP.ToString();

            strPlayerStatus += "\nTurnSpeed: ";
            // Turn speed is read live from the chasing controller, whereas movement and pilotage
            // come from stored fields.
            strPlayerStatus += ChaserController.TurnSpeed.ToString();

            strPlayerStatus += "\nMovement: ";
            strPlayerStatus += PlayerMovement.ToString();

            strPlayerStatus += "\nPilotage: ";
            strPlayerStatus += PlayerPilotage.ToString();

            // The player's turret damage is read from the enemy aircraft's BulletDamage.
            // ApplyNPCBattleStats likewise writes the enemy's turret damage into the player
            // aircraft's BulletDamage, so each aircraft's BulletDamage holds the damage of the
            // bullets fired at it.
            if (null != EnemyAircraftScript)
            {
                strPlayerStatus += "\nTurret Damage: ";
                strPlayerStatus += EnemyAircraftScript.BulletDamage.ToString();
            }

            if (null != PlayerMissileLauncherScript)
            {
                strPlayerStatus += "\nMissile Damage: ";
                strPlayerStatus += PlayerMissileLauncherScript.MissileDamage.ToString();
            }

            // Accuracy stays 0 when nothing was fired, which avoids a division by zero.
            int hitRate = 0;
            if (0 < PlayerFireCount)
            {
                // 100f makes the division floating point before the cast truncates. For example, 7
                // hits of 9 shots gives 77.7, which is shown as 77.
                hitRate = (int)(100f * PlayerHitCount / PlayerFireCount);
            }

            strPlayerStatus += "\nHit Accuracy: ";
            strPlayerStatus += hitRate.ToString();
            strPlayerStatus += "% ( ";
            strPlayerStatus += PlayerHitCount.ToString();
            strPlayerStatus += " / ";
            strPlayerStatus += PlayerFireCount.ToString();
            strPlayerStatus += " )";
        }
        else
        {
            strPlayerStatus += " : NOT IN BATTLE";
        }

        // The shadow copy is drawn 2 px to the right and 2 px wider before the main text, so the
        // main label is painted on top of it.
        GUI.Label(new Rect(weightString + 2, weightByte, unitWidth + statsWidth + 2, weightSpecByte), strPlayerStatus, ShadowTextStyle);
        GUI.Label(new Rect(weightString, weightByte, unitWidth + statsWidth, weightSpecByte), strPlayerStatus, TextStyle);


        // 2. \uC801 \uC5D8\uB9AC\uBA3C\uD2B8 \uCDE8\uD569\uC2A4\uD399
        strPlayerStatus = "[Enemy Status]";

        // The enemy block mirrors the player block but needs the enemy aircraft script. Its header
        // shows the mode: "NPC" or "Alt. NPC" in single-game mode, "PVP" otherwise.
        if (null != EnemyAircraftScript)
        {
            strPlayerStatus += " : ";
            strPlayerStatus += IsSingleGameMode
                ? (IsAlternativeNPCGamemode ? "Alt. NPC" : "NPC")
                : "PVP";
            if (IsSingleGameMode)
            {
                // CurrentNpcID is appended only for NPC games, since a PVP opponent has no NPC
                // row.
                strPlayerStatus += ", NPC ID: " + CurrentNpcID;
            }

            strPlayerStatus += "\nLevel: ";   // \uB808\uBCA8 \uD45C\uC2DC\uC640 \uB808\uBCA8 \uC124\uC815\uC740 \uC194\uC9C1\uD788 \uB551\uD06C\uC2A4 \uC0C1\uC218\uC5D0 \uD55C\uD574\uC11C \uD45C\uC2DC\uB9CC \uD574\uC900\uB2E4. 
            strPlayerStatus += CurrentEnemyLevel.ToString();

            strPlayerStatus += "\nHP: ";
            strPlayerStatus += EnemyAircraftScript.AirCraftHP.ToString();
            strPlayerStatus += " / ";
            strPlayerStatus += EnemyAircraftScript.AirCraftMaxHP.ToString();

            strPlayerStatus += "\nTurnSpeed: ";
            // Enemy turn speed is read from the dodging controller, the counterpart of the chaser
            // used for the player.
            strPlayerStatus += DodgerController.TurnSpeed.ToString();

            strPlayerStatus += "\nMovement: ";
            strPlayerStatus += EnemyMovement.ToString();

            strPlayerStatus += "\nPilotage: ";
            strPlayerStatus += EnemyPilotage.ToString();

            if (null != PlayerAircraftScript)
            {
                strPlayerStatus += "\nTurret Damage: ";
                // Mirrors the player block: the enemy's turret damage is the BulletDamage stored
                // on the player aircraft.
                strPlayerStatus += PlayerAircraftScript.BulletDamage.ToString();
            }

            if (null != EnemyMissileLauncherScript)
            {
                strPlayerStatus += "\nMissile Damage: ";
                strPlayerStatus += EnemyMissileLauncherScript.MissileDamage.ToString();
            }

            int hitRate = 0;
            if (0 < EnemyFireCount)
            {
                // Same zero-shot guard and truncation as the player accuracy.
                hitRate = (int)(100f * EnemyHitCount / EnemyFireCount);
            }

            strPlayerStatus += "\nHit Accuracy: ";
            strPlayerStatus += hitRate.ToString();
            strPlayerStatus += "% ( ";
            strPlayerStatus += EnemyHitCount.ToString();
            strPlayerStatus += " / ";
            strPlayerStatus += EnemyFireCount.ToString();
            strPlayerStatus += " )";
        }
        else
        {
            strPlayerStatus += " : NOT IN BATTLE";
        }

        // Same shadow-then-text drawing as the player panel, shifted to x = 600.
        GUI.Label(new Rect(weightWidth + statsWidth + 50 + 2, weightByte, unitWidth + statsWidth + 2, weightSpecByte), strPlayerStatus, ShadowTextStyle);
        GUI.Label(new Rect(weightWidth + statsWidth + 50, weightByte, unitWidth + statsWidth, weightSpecByte), strPlayerStatus, TextStyle);
    }
    /// <summary>
    /// Fills every Enemy* field for an NPC battle, then passes the weapon and aircraft choices to
    /// SetEnemyMachinegunID and SetEnemyAircraftID. With isAlternativeNPC the opponent is scaled
    /// from the player's equipped gear, level and gear cost, using the matching rule's NPC row.
    /// Otherwise one fixed row of the old NPC table is used as is. A tutorial battle overrides the
    /// pilot card afterwards.
    /// </summary>
    private void SetupNPCBattleStats(bool isAlternativeNPC)
    {
        // These start as empty objects; only the branch that reads each one replaces it with a
        // table entry.
        CNPC tEnemyNPCData = new CNPC();
        NPCData tNPCData = new NPCData();

        Texture tTempEnemyProfileImage = null;

        // Working totals for the stats. Each branch sets them, and the tail of the method copies
        // them into the Enemy* fields.
        float fNPCSetHP = 0.0f;         // \uB370\uC774\uD130\uBCA0\uC774\uC2A4 \uC5D0\uC120 \uC171\uB2E8\uC704\uB85C \uD560\uB2F9\uBC1B\uB294 \uBC29\uC2DD
        float fNPCSetMovement = 0.0f;
        float fNPCSetPilotage = 0.0f;
        float fNPCSetTurretDmg = 0.0f;
        float fNPCSetMissileDamage = 0.0f;

        int npcLevel = 0;
        String strUserNickName = string.Empty; 

        int npcAircraftSkin = 0;

        //////////////////////////////////////////////////////////////////////////
        EnemyRank = 0;
        // Rank and pilot card sprite are cleared up front so values from an earlier battle do not
        // survive into a branch that leaves them unset.
        EnemyPilotCardSprite = string.Empty;        // EnemyPilotCardSprite \uCD08\uAE30\uD654
        //////////////////////////////////////////////////////////////////////////

        SetPlayerEquipSkinLevelData(PlayerInfomation.Instance.EquipAircraft, PlayerInfomation.Instance.EquipSkin);

        // PlayerEquipSkinLevelData has just been refreshed for the equipped aircraft and skin; the
        // movement step below reads it.
        if (isAlternativeNPC)
        {
            CItemFighter tUserEquippedFighter = new CItemFighter();
            tUserEquippedFighter = DataTable.Instance.m_mapItemFighter[PlayerInfomation.Instance.EquipAircraft];

            CItemTurret tUserEquippedTurret = new CItemTurret();
            tUserEquippedTurret = DataTable.Instance.m_mapTurretData[PlayerInfomation.Instance.EquipTurret];
            Invenitem tUserEquippedItem = new Invenitem();
            // The inventory entry of the equipped fighter supplies the HP and movement upgrade
            // levels used in the HP and movement formulas.
            tUserEquippedItem = PlayerInfomation.Instance.Inven[tUserEquippedFighter.Index];

            // The NPC row comes from the current matching rule, so the rule must be set before
            // this runs.
            tNPCData = DataTable.Instance.m_mapNpcData[BattleMatchingRule.NpcIndex];

            // One generator serves every roll in this branch. Each Next(min, max + 1) call below
            // makes both bounds reachable.
            System.Random tRandom = new System.Random();

            DisplayLog("BattleMatchingRule_" + BattleMatchingRule.Index);

            // A non-positive LevelWidth keeps the NPC row's own fighter. Otherwise the fighter is
            // picked by the player's fighter level shifted by a roll in [-LevelWidth, LevelWidth];
            // for example, width 2 and level 5 give levels 3 through 7.
            if (BattleMatchingRule.LevelWidth <= 0)
            {
                EnemyAircraftID = tNPCData.FighterSkinIndex;
            }
            else
            {
                int addLv = 0;
                addLv = tRandom.Next(-BattleMatchingRule.LevelWidth, BattleMatchingRule.LevelWidth + 1);

                int FighterSkinIndex_Lv = 1;
                // A shifted level at or past the size of the level sequence falls back to the
                // player's own fighter level.
                if (tUserEquippedFighter.Level + addLv < DataTable.Instance.m_mapItemFighterLevelSeq.Count)
                {
                    FighterSkinIndex_Lv = tUserEquippedFighter.Level + addLv;
                }
                else 
                {
                    FighterSkinIndex_Lv = tUserEquippedFighter.Level;
                }

                // A level missing from the sequence, such as a negative one, makes the enemy fly
                // the player's equipped aircraft instead. A level of 0 that is present is raised
                // to 1 before the lookup.
                if (DataTable.Instance.m_mapItemFighterLevelSeq.ContainsKey(FighterSkinIndex_Lv))
                {
                    if (FighterSkinIndex_Lv == 0)
                    {
                        FighterSkinIndex_Lv = 1;
                    }
                    EnemyAircraftID = DataTable.Instance.m_mapItemFighterLevelSeq[FighterSkinIndex_Lv].Index;
                }
                else
                {
                    EnemyAircraftID = PlayerInfomation.Instance.EquipAircraft;
                }
            }

            // A fighter whose face slot resource is filled shows that face with rank 0. An empty
            // one gets a random pilot card and a rank near the player's own.
            EnemyPilotCardSprite = DataTable.Instance.m_mapItemFighter[EnemyAircraftID].FaceslotResource;
            EnemyRank = 0;
            if (string.IsNullOrEmpty(EnemyPilotCardSprite))
            {
                int iTotalPilotCardCount = DataTable.Instance.m_mapItemPilotCardData.Count;
                // The int overload of UnityEngine.Random.Range excludes its maximum, so the index
                // is drawn from 0 to count - 2. The foreach then walks the dictionary in
                // enumeration order until it reaches that position.
                int iRandomValue = UnityEngine.Random.Range(0, iTotalPilotCardCount - 1);
                int idx = 0;
                foreach (KeyValuePair<int, CItemPilotCard> kvp in DataTable.Instance.m_mapItemPilotCardData)
                {
                    if (idx == iRandomValue)
                    {
                        EnemyPilotCardSprite = kvp.Value.FaceslotResource;
                        break;
                    }
                    idx++;
                }

                // The rank defaults to 1 when the player has no known pilot card. Otherwise
                // SubType is parsed as the player's rank and the enemy rank is drawn from a window
                // of two below and above it, clamped to 1..5 with the top excluded. For example,
                // rank 3 gives min 1, max 5, so the result is 1..4. An unparsable SubType yields
                // 0, which gives Range(1, 2) = 1.
                int iRank = 1;
                if (DataTable.Instance.m_mapItemPilotCardData.ContainsKey(PlayerInfomation.Instance.EquipPCard))
                {
                    int iMinRank = 0;
                    int iMaxRank = 0;
                    int.TryParse(DataTable.Instance.m_mapItemPilotCardData[PlayerInfomation.Instance.EquipPCard].SubType, out iRank);
                    iMinRank = Mathf.Max(1, iRank - 2);
                    iMaxRank = Mathf.Min(5, iRank + 2);

                    iRank = UnityEngine.Random.Range(iMinRank, iMaxRank);
                }

                EnemyRank = iRank;
            }
            else
            {
                EnemyRank = 0;
            }

            // SkinDisplayType acts as a chance out of 1001 outcomes, since the roll is 0..1000
            // inclusive and a skin is used when the value is at least the roll. A value of 250
            // passes on 251 outcomes.
            if (BattleMatchingRule.SkinDisplayType > 0)
            {
                CItemFighter tWantToFightFighter = new CItemFighter();
                tWantToFightFighter = DataTable.Instance.m_mapItemFighter[EnemyAircraftID];
                int choiceNumber = tRandom.Next(0, 1000 + 1);

                if (BattleMatchingRule.SkinDisplayType >= choiceNumber)
                {
                    if (tWantToFightFighter.SkinData.Count > 0)
                    {
                        // The roll is matched against positions in the fighter's skin list. When
                        // no position matches, npcAircraftSkin keeps its initial 0, the default
                        // skin.
                        int choiceSkinIdx = tRandom.Next(1, tWantToFightFighter.SkinData.Count + 1);
                        for (int i = 0; i < tWantToFightFighter.SkinData.Count; i++)
                        {
                            if (i == choiceSkinIdx)
                            {
                                npcAircraftSkin = tWantToFightFighter.SkinData[i].Index;
                            }
                        }
                    }
                    else
                    {
                        npcAircraftSkin = 0;
                    }
                }
            }
            else
            {
                npcAircraftSkin = 0;
            }

            // The NPC level is the player's level plus a roll of -5..5, clamped to 1..50. For
            // example, level 3 with a roll of -5 gives -2, which is raised to 1.
            npcLevel = (PlayerInfomation.Instance.Level + tRandom.Next(-5, 6));
            if (npcLevel < 1)
            {
                npcLevel = 1;
            }
            else if (npcLevel > 50)
            {
                npcLevel = 50;
            }

            //////////////////////////////////////////////////////////////////////////
            //
            // \uB9E4\uCE6D \uB808\uBCA8 \uBCC0\uD658, \uC5D0\uC774\uC2A4\uC640 \uC595\uD0C0 \uC5F0\uC0B0
            //
            //////////////////////////////////////////////////////////////////////////
            float userGearCost = PlayerInfomation.Instance.UserGearCoast;

            // Turns the player's gear cost into a percentage cut n, clamped to 1..30, that is
            // later subtracted from the NPC's HP, movement and turret damage. For example, a cost
            // of 40000 gives sqrt 200, 40000 / 1200 = 33.3, minus 30 = 3.3. A cost of 10000 gives
            // a negative value, which is clamped to 1.
            float n = ((userGearCost / (1400f - Mathf.Sqrt(userGearCost))) - 30f);
            n = n > 30f ? 30f : n;
            n = n < 1f ? 1f : n;

            /////////////////////////////////////////////////////////////////////////////
            //
            // 1. NPC HP RANDOM
            //
            /////////////////////////////////////////////////////////////////////////////
            CGunman pGunman = DataTable.Instance.m_mapGunman[PlayerInfomation.Instance.Level];
            // The player's full HP is the gunman base for the player's level, plus the fighter's
            // HP, plus the per-level add times the HP upgrade level. For example, 500 + 1000 + 20
            // × 3 = 1560.
            int tMaxHP = pGunman.Hp + (int)tUserEquippedFighter.HP + ((int)tUserEquippedFighter.HpLvupAdd * tUserEquippedItem.HPLevel);
            int tLUserFighteHP = (int)(1.0f * tMaxHP);
            int tRandomValue = 0;
            
            // In random battles a UBNPC's HP is a per-mille share of the player's HP, reduced by n
            // percent. Other NPC types take the HP from their table row unchanged.
            if (BattleType == BattleTypeTAG.Random)
            {
                if (tNPCData.NPCType == "UBNPC")
                {
                    tRandomValue = tRandom.Next(tNPCData.MINUBHPPCT, tNPCData.MAXUBHPPCT + 1);
                    // The product and division are integer, so the result truncates before
                    // becoming float. For example, 1560 × 950 / 1000 = 1482, and with n = 3.3 the
                    // HP becomes 1482 - 48.9 ≈ 1433.
                    float userFighter = tLUserFighteHP * tRandomValue / 1000;
                    fNPCSetHP = userFighter - ((userFighter * n) / 100.0f);
                }
                else
                {
                    fNPCSetHP = tNPCData.Hp;
                }
            }
            else
            {
                // PreLeague \uB9E4\uCE6D\uC774 \uC2E4\uD328\uD588\uC744 \uB54C PreLeague Table SpData \uAC70\uCE5C \uB9E4\uCE6D\uC744 \uCC98\uB9AC\uD55C\uB2E4
                if (WaitEnemyTime < 10.0f)
                {
                    // In league battles the roll is a percentage. A wait under 10 seconds uses the
                    // league's normal NPC range; a longer wait uses the range for failed PVP
                    // matching.
                    tRandomValue = tRandom.Next(CurrLeague.NpcSpecMin, (CurrLeague.NpcSpecMax + 1));
                    // tLUserFighteHP / 100 is integer division and truncates first. For example,
                    // 1560 / 100 = 15, times a roll of 90 gives 1350.
                    fNPCSetHP = (tLUserFighteHP / 100 * tRandomValue);
                }
                else
                {
                    tRandomValue = tRandom.Next(CurrLeague.PVPFailNpcSpecMin, (CurrLeague.PVPFailNpcSpecMax + 1));
                    fNPCSetHP = (tLUserFighteHP / 100 * tRandomValue);
                }
            }

            /////////////////////////////////////////////////////////////////////////////
            //
            // 2. NPC Movement RANDOM
            //
            /////////////////////////////////////////////////////////////////////////////
            float tFigterMovement = (float)tUserEquippedFighter.Movement + ((float)tUserEquippedFighter.MLvupAdd * tUserEquippedItem.MOVLevel);

            //\uC2A4\uD0AC \uC758\uD55C \uBBFC\uCCA9
            if (Instance.PlayerEquipSkinLevelData != null)
            {
                // Only a positive movement bonus from the equipped skin level is added; null skin
                // data or a non-positive bonus leaves the movement unchanged.
                if (PlayerEquipSkinLevelData.MovementPt > 0)
                {
                    tFigterMovement += PlayerEquipSkinLevelData.MovementPt;
                }
            }

            if (BattleType == BattleTypeTAG.Random)
            {
                if (tNPCData.NPCType == "UBNPC")
                { 
                    // Same per-mille roll and n-percent cut as HP, but divided by 1000f, so
                    // nothing truncates. For example, movement 200 with a roll of 900 gives 180,
                    // and with n = 3.3 it gives about 174.
                    tRandomValue = tRandom.Next((tNPCData.MINUBMOVPCT), (tNPCData.MAXUBMOVPCT + 1));

                    float tLUserFighteMovement = tFigterMovement * tRandomValue / 1000f;
                    fNPCSetMovement = tLUserFighteMovement - ((tLUserFighteMovement * n) / 100.0f);
                }
                else
                {
                    fNPCSetMovement = (float)tNPCData.Movement;
                }
            }
            else
            {
                // PreLeague \uB9E4\uCE6D\uC774 \uC2E4\uD328\uD588\uC744 \uB54C PreLeague Table SpData \uAC70\uCE5C \uB9E4\uCE6D\uC744 \uCC98\uB9AC\uD55C\uB2E4
                if (WaitEnemyTime < 10.0f)
                {
                    tRandomValue = tRandom.Next(CurrLeague.NpcSpecMin, (CurrLeague.NpcSpecMax + 1));
                    // The cast truncates movement / 100 before the percentage is applied. For
                    // example, 205 becomes 2, and a roll of 90 gives 180.
                    fNPCSetMovement = ((int)(tFigterMovement / 100.0f) * tRandomValue);
                }
                else
                {
                    tRandomValue = tRandom.Next(CurrLeague.PVPFailNpcSpecMin, (CurrLeague.PVPFailNpcSpecMax + 1));
                    fNPCSetMovement = ((int)(tFigterMovement / 100.0f) * tRandomValue);
                }
            }

            /////////////////////////////////////////////////////////////////////////////
            //
            // 3. NPC MachineGun RANDOM
            //
            /////////////////////////////////////////////////////////////////////////////
            tUserEquippedItem = PlayerInfomation.Instance.Inven[tUserEquippedTurret.Index];
            // Pilotage is built from the fighter's base plus the per-level add times the pilotage
            // level of the inventory entry looked up just above. It gets no roll or scaling.
            fNPCSetPilotage = (int)tUserEquippedFighter.Pilotage + ((int)tUserEquippedFighter.PLvupAdd * tUserEquippedItem.PilotageLevel);
            float tLTurretDmg = 0.0f;

            //////////////////////////////////////////////////////////////////////////
            //
            // DmgTurrent
            //  
            //////////////////////////////////////////////////////////////////////////
            tUserEquippedItem = PlayerInfomation.Instance.Inven[tUserEquippedTurret.Index];
            // A UBNPC's base turret damage is the turret's damage, plus its per-level add times
            // the damage upgrade level, plus the gunman turret damage. A coefficient of 1.0 only
            // truncates the sum to a whole number.
            if (tNPCData.NPCType == "UBNPC")
            {
                tLTurretDmg = (int)tUserEquippedTurret.TurretDmg + ((int)tUserEquippedTurret.TDLvUpAdd * tUserEquippedItem.TDDMGLevel) + pGunman.TurretDmg;

                float tLevelDiffenceCoeff = 1.0f;
                tLTurretDmg = (int)(tLevelDiffenceCoeff * tLTurretDmg);     // \uC544\uC774\uD15C \uACC4\uC218 \uBCC0\uAC12\uC73C\uB85C \uACE0\uACC4\uC0B0 

                //\uB808\uBCA8\uC5C4\uC0C1\uC218
                int levelDif = PlayerInfomation.Instance.Level - npcLevel;
                // The level gap shifts damage by 5·sqrt(|gap|) percent in the gap's sign, with
                // increases capped at 30. For example, player 10 against NPC 6 gives sqrt(4)·5 =
                // +10%; the reverse gap gives -10%. A gap of zero skips this step, which also
                // avoids dividing by zero.
                if (levelDif != 0)
                {
                    float f = Mathf.Min(30f, Mathf.Sqrt(Mathf.Abs(levelDif)) * 5f * levelDif / Mathf.Abs(levelDif));
                    float dmgWithRank = tLTurretDmg * (100 + f) * 0.01f;
                    tLTurretDmg = (int)(dmgWithRank);
                }
            }
            else
            {
                tLTurretDmg = tNPCData.TurretDmg;
            }

            // Random battles apply the same per-mille roll and n-percent cut to UBNPC turret
            // damage. Other types use the table value. League battles scale the computed base
            // damage by a percentage roll.
            if (BattleType == BattleTypeTAG.Random)
            {
                if (tNPCData.NPCType == "UBNPC")
                {
                    tRandomValue = tRandom.Next((tNPCData.MINUBATPCT), (tNPCData.MAXUBATPCT + 1));
                    float tLUserTurretDmg = tLTurretDmg * tRandomValue / 1000f;
                    fNPCSetTurretDmg = tLUserTurretDmg - ((tLUserTurretDmg * n) / 100.0f);
                }
                else
                {
                    fNPCSetTurretDmg = tNPCData.TurretDmg;
                }
            }
            else
            {
                // PreLeague \uB9E4\uCE6D\uC774 \uC2E4\uD328\uD588\uC744 \uB54C PreLeague Table SpData \uAC70\uCE5C \uB9E4\uCE6D\uC744 \uCC98\uB9AC\uD55C\uB2E4
                if (WaitEnemyTime < 10.0f)
                {
                    tRandomValue = tRandom.Next(CurrLeague.NpcSpecMin, (CurrLeague.NpcSpecMax + 1));
                    fNPCSetTurretDmg = (tLTurretDmg / 100.0f) * (float)tRandomValue;
                }
                else
                {
                    tRandomValue = tRandom.Next(CurrLeague.PVPFailNpcSpecMin, (CurrLeague.PVPFailNpcSpecMax + 1));
                    fNPCSetTurretDmg = (tLTurretDmg / 100.0f) * (float)tRandomValue;
                }
            }

            System.Random tRandessom = new System.Random();
            // Next(1, 50) excludes 50, so the fallback message id is 12001..12049. It is used only
            // when the NPC row has no victory message of its own.
            int iRandomWinmessage_Id = 12000 + tRandessom.Next(1, 50);
            if (tNPCData.Winmessage != 0)
            {
                EnemyVictoryMessage = StringDictionary.GetString(tNPCData.Winmessage);
            }
            else
            {
                EnemyVictoryMessage = StringDictionary.GetString(iRandomWinmessage_Id);
            }

            EnemyMissileID = tNPCData.MissileIndex;

            // The enemy carries as many missiles as its aircraft has slots, or 3 when the aircraft
            // is not in the fighter table.
            if (DataTable.Instance.m_mapItemFighter.ContainsKey(EnemyAircraftID)) {
                EnemyMissileCount = (int)DataTable.Instance.m_mapItemFighter[EnemyAircraftID].MissileSlot;
            } else {
                EnemyMissileCount = 3;
            }

            // Table cycle values are multiplied by 0.001. For example, 2500 becomes 2.5.
            EnemyMissileFireCycle = 0.001f * tNPCData.MLCycle1;
            EnemyMissileFireCycleAfterFail = 0.001f * tNPCData.MLCycle2;
            EnemyMissileFirePossibility = tNPCData.MLPct;
            EnemyMachinegunID = tNPCData.TurretIndex;
            EnemyTurretLevel = tNPCData.TurretUp;

            EnemyAircraftLevel = tNPCData.FighterUp;

            // The name comes from the NPC row's own fighter, not from EnemyAircraftID. It becomes
            // the nickname in boss battles; other battles get a generated name from MakeName.
            string strWantToFightFighterName = StringDictionary.GetString(DataTable.Instance.m_mapItemFighter[tNPCData.FighterSkinIndex].NameID);
            LogManager.ShowLogWarning("strnpcNick : (" + DataTable.Instance.m_mapItemFighter[tNPCData.FighterSkinIndex].NameID + ")_" + strWantToFightFighterName);

            strUserNickName = IsBossNPCBattle
                ? strWantToFightFighterName
                : MakeName();

            //////////////////////////////////////////////////////////////////////////
            //
            // Dmg Missile
            //	\uB7AD\uD0B9\uBCC4 \uD68D\uB4DD \uBBF8\uC0AC\uC77C \uACC4\uC218
            //////////////////////////////////////////////////////////////////////////
            if (tNPCData.NPCType == "UBNPC")
            {
                // UBNPC missile damage uses the gunman row at the NPC's level and falls back to
                // the player's level, with a note appended to GameMessage when enabled. The gunman
                // value is a base that the missile's percentage scales. For example, 300 / 100 ×
                // 120 = 360.
                if (DataTable.Instance.m_mapGunman.ContainsKey(npcLevel))
                {
                    pGunman = DataTable.Instance.m_mapGunman[npcLevel];
                }
                else
                {
                    pGunman = DataTable.Instance.m_mapGunman[PlayerInfomation.Instance.Level];
                    if (EnableGameMessage)
                    {
                        GameMessage = GameMessage + "[UBNPC] DataTable.Instance.m_mapGunman doesn't have Level[ " + npcLevel + " ]\n";
                    }
                }

                fNPCSetMissileDamage = pGunman.MissileDmg / 100f * (float)DataTable.Instance.m_mapItemMissile[EnemyMissileID].MDPct;
            }
            else
            {
                fNPCSetMissileDamage = tNPCData.NMDmg;
            }
        }
        else
        {
            // The non-alternative path always resolves to index 100 × 1 + 1 = 101 in table 0 of
            // the old NPC data, and then takes its level from that row.
            npcLevel = 1;
            int iLevel = 1;

            int index = (100 * npcLevel) + iLevel;
            tEnemyNPCData = DataTable.Instance.m_mapNpc_Old[0][index];

            System.Random tRandessom = new System.Random();
            int iRandomWinmessage_Id = 12000 + tRandessom.Next(1, 50);
            tTempEnemyProfileImage = null;

            // The id stored here is the one DrawBattleStatsEditUI shows as "NPC ID".
            CurrentNpcID = index;

            fNPCSetHP = tEnemyNPCData.Hp;
            fNPCSetMovement = tEnemyNPCData.Movement;
            fNPCSetPilotage = tEnemyNPCData.Pilotage;
            fNPCSetTurretDmg = tEnemyNPCData.TurretDmg;
            npcLevel = tEnemyNPCData.Level;

            string _enemyName = StringDictionary.GetString(tEnemyNPCData.NameID);
            LogManager.ShowLogWarning("strenemyName : (" + tEnemyNPCData.NameID + ")_" + _enemyName);

            strUserNickName = _enemyName;
            //////////////////////////////////////////////////////////////////////////

            fNPCSetMissileDamage = tEnemyNPCData.MissileDmg;
            EnemyMachinegunID = tEnemyNPCData.Nturret;
            // Turret and aircraft levels here are sums of the row's separate upgrade levels.
            EnemyTurretLevel = tEnemyNPCData.MgUpLv + tEnemyNPCData.CdgUpLv;
            EnemyAircraftID = tEnemyNPCData.NFighter;
            EnemyAircraftLevel = tEnemyNPCData.HpUpLv + tEnemyNPCData.MUpLv;
            npcAircraftSkin = 0;

            EnemyVictoryMessage = StringDictionary.GetString(iRandomWinmessage_Id);
            EnemyMissileID = tEnemyNPCData.NMissile;

            if (DataTable.Instance.m_mapItemFighter.ContainsKey(EnemyAircraftID)) {
                EnemyMissileCount = (int)DataTable.Instance.m_mapItemFighter[EnemyAircraftID].MissileSlot;
            } else {
                EnemyMissileCount = 3;
            }

            EnemyMissileFireCycle = 0.001f * tEnemyNPCData.MLCycle1;
            EnemyMissileFireCycleAfterFail = 0.001f * tEnemyNPCData.MLCycle2;
            EnemyMissileFirePossibility = tEnemyNPCData.MLPct;
        }

        //////////////////////////////////////////////////////////////////////////

        if (IsTutorial)
        {
            EnemyRank = 0;
            EnemyPilotCardSprite = "faceslot_npc_army_01";
        }

        //////////////////////////////////////////////////////////////////////////

        EnemyBossAddMissileRaidType_ = false;
        // NPC opponents have no profile URL. Their image is the null set in the branches, and
        // their OS type is the literal "NPC".
        EnemyUserProfileImageURL = null;
        EnemyProfileImage = tTempEnemyProfileImage;
        EnemyOSType_ = "NPC";

        // Original and current max HP start equal, so both reflect the NPC stats just computed.
        EnemyOriginalMaxHP = fNPCSetHP;
        EnemyMaxHP = fNPCSetHP;
        // Movement and pilotage are stored as int, so their fractions are dropped here.
        EnemyMovement = (int)fNPCSetMovement;

        EnemyPilotage = (int)fNPCSetPilotage;

        EnemyTurretDamage = fNPCSetTurretDmg;

        EnemyLevel = npcLevel;
        
        EnemyUserNickName = strUserNickName;
        EnemyMissileDamage = fNPCSetMissileDamage;
        EnemyAircraftSkin_ = npcAircraftSkin;

        // EnemyBulletLevel is not set in this method; whatever value it already holds is passed
        // on.
        SetEnemyMachinegunID(EnemyMachinegunID, EnemyTurretLevel, EnemyBulletLevel);
        SetEnemyAircraftID(EnemyAircraftID, EnemyAircraftLevel, EnemyAircraftSkin_);
    }
    /// <summary>
    /// Builds the enemy from a single NPC row chosen by index. A UBNPC is scaled from the player's
    /// aggregate figures; any other type adds a bonus from the gap between the player's and NPC's
    /// average gear cost.
    /// </summary>
    private void SetupNPCBattleStatsByIndex(int iNPCIndex)
    {
        LogManager.ShowLog("SetupNPCBattleStatsByIndex(" + iNPCIndex + ")");
        NPCData tNPCData = DataTable.Instance.m_mapNpcData[iNPCIndex];

        // The fighter is the one in the player's current fighter slot, not the single
        // EquipAircraft used elsewhere.
        CItemFighter tLUserFighter = DataTable.Instance.m_mapItemFighter[PlayerInfomation.Instance.arEquipAircraft[CurPlayerFighterSlotIndex]];
        CItemTurret tLUserTurret = DataTable.Instance.m_mapTurretData[PlayerInfomation.Instance.EquipTurret];

        // This inventory entry is keyed by the equipped turret's index. It supplies the damage
        // upgrade level here and the pilotage level further down.
        Invenitem tLUserFighterItem = PlayerInfomation.Instance.Inven[tLUserTurret.Index];

        float fNPCSetHP = 0.0f;         // \uB370\uC774\uD130\uBCA0\uC774\uC2A4 \uC5D0\uC120 \uC171\uB2E8\uC704\uB85C \uD560\uB2F9\uBC1B\uB294 \uBC29\uC2DD
        float fNPCSetMovement = 0.0f;
        float fNPCSetTurretDmg = 0.0f;
        float fNPCSetMissileDamage = 0.0f;

        if ("UBNPC" == tNPCData.NPCType)
        {
            // UnityEngine.Random.Range with ints excludes the maximum, so a range of 900..1000
            // yields 900..999. No n-percent cut is applied on this path.
            int iRandomValue = UnityEngine.Random.Range(tNPCData.MINUBHPPCT, tNPCData.MAXUBHPPCT);
            // Per-mille of the summed player fighter HP. For example, 3000 × 950 / 1000 = 2850.
            fNPCSetHP = (PlayerInfomation.Instance.fSumUserFighterHP * iRandomValue) / 1000.0f;

            iRandomValue = UnityEngine.Random.Range(tNPCData.MINUBMOVPCT, tNPCData.MAXUBMOVPCT);
            fNPCSetMovement = (PlayerInfomation.Instance.fAverageUserMovement * iRandomValue) / 1000.0f;

            CGunman pGunman = DataTable.Instance.m_mapGunman[PlayerInfomation.Instance.Level];
            float fLTurretDmg = (int)tLUserTurret.TurretDmg + ((int)tLUserTurret.TDLvUpAdd * tLUserFighterItem.TDDMGLevel) + pGunman.TurretDmg;

            float fLevelDiffenceCoeff = 1.0f;

            fLTurretDmg = (int)(fLevelDiffenceCoeff * fLTurretDmg); // \uC544\uC774\uD15C \uACC4\uC218 \uBCC0\uAC12\uC73C\uB85C \uACE0\uACC4\uC0B0 

            // \uB808\uBCA8\uC5C4\uC0C1\uC218
            int iLevelDif = PlayerInfomation.Instance.Level - EnemyLevel;
            if (0 != iLevelDif)
            {
                float f = Mathf.Min(30f, Mathf.Sqrt(Mathf.Abs(iLevelDif)) * 5f * iLevelDif / Mathf.Abs(iLevelDif));
                float fTempDmgTN = fLTurretDmg * (100 + f) * 0.01f;
                fLTurretDmg = (int)(fTempDmgTN);
            }

            iRandomValue = UnityEngine.Random.Range(tNPCData.MINUBATPCT, tNPCData.MAXUBATPCT);
            fNPCSetTurretDmg = (fLTurretDmg * iRandomValue) / 1000.0f;

            fNPCSetMissileDamage = (pGunman.MissileDmg / 100f) * (float)DataTable.Instance.m_mapItemMissile[tNPCData.MissileIndex].MDPct;
        }
        else
        {
            float fUserGearCoast = PlayerInfomation.Instance.fAverageUserGearCoast;
            float fNpcGearCoast = PlayerInfomation.Instance.fAverageNPCGearCoast;
            float fGearCoast = 0f;

            // The bonus factor is sqrt(user - npc) / 10, and 0 when the player's average gear cost
            // does not exceed the NPC's, which leaves the table stats unchanged. For example,
            // 10000 against 6400 gives sqrt(3600) / 10 = 6.
            if (fUserGearCoast > fNpcGearCoast)
            {
                fGearCoast = Mathf.Sqrt(fUserGearCoast - fNpcGearCoast) / 10f;
            }

            // Each bonus is user cost / 100 × 35 / divisor / 100 × factor. With 10000 and factor
            // 6, HP gains 3500 / 1.9145 / 100 × 6 ≈ 109.7, movement gains about 56.7, and turret
            // damage gains about 0.38.
            float fLifeAdd = fUserGearCoast / 100f * 35 / 1.9145f / 100f * fGearCoast;
            fNPCSetHP = (tNPCData.Hp + fLifeAdd);

            float fMoveAdd = fUserGearCoast / 100f * 35 / 3.7037f / 100f * fGearCoast;
            fNPCSetMovement = (tNPCData.Movement + fMoveAdd);

            float fDamageAdd = fUserGearCoast / 100f * 35 / 546.88f / 100f * fGearCoast;
            fNPCSetTurretDmg = (tNPCData.TurretDmg + fDamageAdd);

            fNPCSetMissileDamage = tNPCData.NMDmg;
            LogManager.ShowLog("SetupNPCBattleStatsByIndex_fNPCSetHP(" + tNPCData.Hp + "+" + fLifeAdd + ")");
            LogManager.ShowLog("SetupNPCBattleStatsByIndex_fNPCSetMovement(" + fNPCSetMovement + ")");
            LogManager.ShowLog("SetupNPCBattleStatsByIndex_fNPCSetTurretDmg(" + fNPCSetTurretDmg + ")");
            LogManager.ShowLog("SetupNPCBattleStatsByIndex_fNPCSetMissileDamage(" + fNPCSetMissileDamage + ")");
        }

        // This logs EnemyMaxHP before it is overwritten, so it shows the previous value.
        LogManager.ShowLog("SetupNPCBattleStatsByIndex_EnemyMaxHP(" + EnemyMaxHP + ")");

        EnemyAircraftID = tNPCData.FighterSkinIndex;
        EnemyAircraftSkin_ = 0;
        EnemyAircraftLevel = tNPCData.FighterUp;

        EnemyMaxHP = EnemyOriginalMaxHP = fNPCSetHP;
        // The total accumulates across calls, so each NPC set up this way adds its HP; the total
        // is not reset here.
        SumEnemyFighterHP += fNPCSetHP;
        LogManager.ShowLog("SetupNPCBattleStatsByIndex_EnemyMaxHP(" + EnemyMaxHP + ")");

        EnemyMovement = (int)fNPCSetMovement;

        string strRandomNickName = string.Empty;

        strRandomNickName = StringDictionary.GetString(tNPCData.NameID);
        LogManager.ShowLogWarning("strnpcNick : (" + tNPCData.NameID + ")_" + strRandomNickName);
        EnemyUserNickName = strRandomNickName;

        EnemyTurretDamage = fNPCSetTurretDmg;
        EnemyMachinegunID = tNPCData.TurretIndex;
        EnemyTurretLevel = tNPCData.TurretUp;

        EnemyMissileID = tNPCData.MissileIndex;
        EnemyMissileFireCycle = 0.001f * tNPCData.MLCycle1;
        EnemyMissileFireCycleAfterFail = 0.001f * tNPCData.MLCycle2;
        EnemyMissileFirePossibility = tNPCData.MLPct;

        EnemyMissileDamage = fNPCSetMissileDamage;

        if (0 < tNPCData.Winmessage)
        {
            EnemyVictoryMessage = StringDictionary.GetString(tNPCData.Winmessage);
        }
        else
        {
            // Rows without a victory message use the fixed string id 12052.
            EnemyVictoryMessage = StringDictionary.GetString(12052);
        }

        //////////////////////////////////////////////////////////////////////////

        EnemyPilotCardSprite = tNPCData.FaceslotResource;
        // The rank is always 0 here, and the add-missile flag is cleared before the raid check so
        // only an ADDMISSILE raid sets it.
        EnemyRank = 0;
        EnemyBossAddMissileRaidType_ = false;

        // Only RAID rows touch the repair and berserk flags: BERSERK disables repair and enables
        // berserk, ADDMISSILE enables all three, and any other raid type enables repair only. For
        // non-raid rows the flags keep their earlier values.
        if (tNPCData.NPCSubType == "RAID")
        {
            switch (tNPCData.RaidType)
            {
                default:
                    EnemyBossRepairEnable_ = true;
                    EnemyBossHasBerserkMode_ = false;
                    break;
                case "BERSERK":
                    EnemyBossRepairEnable_ = false;
                    EnemyBossHasBerserkMode_ = true;
                    break;
                case "ADDMISSILE":
                    EnemyBossRepairEnable_ = true;
                    EnemyBossHasBerserkMode_ = true;
                    EnemyBossAddMissileRaidType_ = true;
                    break;
            }
        }

        //////////////////////////////////////////////////////////////////////////

        EnemyPilotage = (int)tLUserFighter.Pilotage + ((int)tLUserFighter.PLvupAdd * tLUserFighterItem.PilotageLevel);

        // Same missile count rule as in SetupNPCBattleStats: the aircraft's slot count, or 3 when
        // the aircraft is unknown.
        if (DataTable.Instance.m_mapItemFighter.ContainsKey(EnemyAircraftID))
        {
            EnemyMissileCount = (int)DataTable.Instance.m_mapItemFighter[EnemyAircraftID].MissileSlot;
        }
        else
        {
            EnemyMissileCount = 3;
        }

        //////////////////////////////////////////////////////////////////////////
        EnemyUserProfileImageURL = null;
        EnemyOSType_ = "NPC";
        //////////////////////////////////////////////////////////////////////////

        SetEnemyMachinegunID(EnemyMachinegunID, EnemyTurretLevel, EnemyBulletLevel);
        SetEnemyAircraftID(EnemyAircraftID, EnemyAircraftLevel, EnemyAircraftSkin_);
    }
    /// <summary>
    /// Leaves PlayerEquipSkinLevelData null unless every step succeeds: the skin is in the all-skin
    /// table, the aircraft is in the fighter table, the aircraft lists that skin, the inventory
    /// holds the skin, and the skin's level dictionary has an entry for the inventory item's Skin
    /// value. The stored result is that level entry.
    /// </summary>
    public void SetPlayerEquipSkinLevelData(int iAircraft, int iSkin)
    {
        // Clearing the data first means a failed lookup never leaves the previous aircraft's skin
        // bonus behind.
        PlayerEquipSkinLevelData = null;
        if (DataTable.Instance.m_AllSkinData.ContainsKey(iSkin))
        {
            FighterSkinData tSkin = new FighterSkinData();
            tSkin = DataTable.Instance.m_AllSkinData[iSkin];

            if (DataTable.Instance.m_mapItemFighter.ContainsKey(iAircraft))
            {
                CItemFighter tFighterData = new CItemFighter();
                tFighterData = DataTable.Instance.m_mapItemFighter[iAircraft];

                if (tFighterData.SkinData.Count > 0)
                {
                    for (int i = 0; i < tFighterData.SkinData.Count; i++)
                    {
                        if (tFighterData.SkinData[i].Index == tSkin.Index)
                        {
                            if (PlayerInfomation.Instance.Inven.ContainsKey(tSkin.Index) && tSkin.SkinLevelDiC.ContainsKey(PlayerInfomation.Instance.Inven[tSkin.Index].Skin))
                            {
                                PlayerEquipSkinLevelData = tSkin.SkinLevelDiC[PlayerInfomation.Instance.Inven[tSkin.Index].Skin];
                                DisplayLog("PlayerEquipSkinLevelData != null Index =" + PlayerEquipSkinLevelData.Index);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Copies the stored enemy figures onto the live objects. Each target is checked for null on
    /// its own, so a missing controller or script skips only its own assignment.
    /// </summary>
    private void ApplyNPCBattleStats(bool isDummyPVP)
    {
        // \uC801 \uC0C1\uC218 \uC124\uC815
        if (null != DodgerController)
        {
            DodgerController.TurnCycleTime = EnemyTurnCycle;
        }

        if (null != DodgerController)
        {
            DodgerController.TurnSpeed = EnemyTurnSpeed;
        }

        if (null != PlayerMissileLauncherScript)
        {
            // The player's missile launcher always gets a dodge chance of 10 against NPCs.
            int temp = 10;
            PlayerMissileLauncherScript.EnemyMissileDodgePossibility = temp;
        }

        if (null != PlayerAircraftScript)
        {
            // The enemy's turret damage goes into the player aircraft's BulletDamage, truncated to
            // int, which is the value the readout shows as the enemy's turret damage.
            PlayerAircraftScript.BulletDamage = (int)EnemyTurretDamage;
        }

        //////////////////////////////////////////
        // \uBBF8\uC0AC\uC77C \uB370\uBBF8\uC9C0 2017.1.31 \uC191\uB2E8\uC704 \uBAA8\uB450 \uC801\uC6A9
        //////////////////////////////////////////
        if (null != EnemyMissileLauncherScript)
        {
            EnemyMissileLauncherScript.MissileDamage = (int)EnemyMissileDamage;
        }

        if (null != EnemyLeftTurretScript)
        {
            // Both main turrets and every extra turret share one turn speed.
            EnemyLeftTurretScript.TurnSpeed = EnemyTurretTurnSpeed;
        }

        if (null != EnemyRightTurretScript)
        {
            EnemyRightTurretScript.TurnSpeed = EnemyTurretTurnSpeed;
        }

        foreach (Machinegun mg in EnemyExtraTurretScriptList_)
        {
            mg.TurnSpeed = EnemyTurretTurnSpeed;
        }

        // Fire speed is converted to seconds per shot. For example, a speed of 4 gives 0.25. The
        // division is float, so a speed of 0 gives infinity rather than throwing.
        float fireCycle = 1.0f / EnemyTurretFireSpeed;
        if (null != EnemyLeftGunFireScript)
        {
            EnemyLeftGunFireScript.FireCycle = fireCycle;
        }

        if (null != EnemyRightGunFireScript)
        {
            EnemyRightGunFireScript.FireCycle = fireCycle;
        }

        foreach (GunFire gun in EnemyExtraGunFireScriptList_)
        {
            gun.FireCycle = fireCycle;
        }

        //////////////////////////////////////////
        // \uBBF8\uC0AC\uC77C \uBC1C\uC0AC\uC8FC\uAE30 
        //////////////////////////////////////////
        if (null != EnemyMissileLauncherScript)
        {
            // The cycles here are already scaled by 0.001 in the setup methods. The possibility is
            // truncated to int.
            EnemyMissileLauncherScript.NPCAutoLaunchCycle = EnemyMissileFireCycle;
            EnemyMissileLauncherScript.NPCAutoLaunchCycleAfterFail = EnemyMissileFireCycleAfterFail;
            EnemyMissileLauncherScript.NPCAutoLaunchPossibility = (int)(EnemyMissileFirePossibility);
        }

        // All three enemy buff icons are hidden.
        BattleUI.ShowEnemyTurretEnchantBuffIcon(false);
        BattleUI.ShowEnemyFighterEnchantBuffIcon(false);
        BattleUI.ShowEnemyBulletBuffIcon(false);
    }
    /// <summary>
    /// Sends the local user's identity and loadout through a fixed series of NetworkManager
    /// notifications, ending with NotifyCompleteUserInfoSending.
    /// </summary>
    public void SendUserInfos()
    {
        LogManager.ShowLog("SendUserInfos()");

        NetworkManager.NotifyUserID(SocialManager.LocalUserInfo.UserUniqueID);

        string strOsType = "P";
        // The second assignment replaces the first, so the OS type sent is "A".
        strOsType = "A";
        NetworkManager.NotifyOsType(strOsType);

        // The profile image URL is shared only when EnableShowMyInfo is on and a URL exists;
        // otherwise an empty string is sent.
        if (EnableShowMyInfo && (null != SocialManager.LocalUserInfo.ProfileImageURL))
        {
            NetworkManager.NotifyUserProfileImageURL(SocialManager.LocalUserInfo.ProfileImageURL);
        }
        else
        {
            NetworkManager.NotifyUserProfileImageURL(string.Empty);
        }

        NetworkManager.NotifyCurrentLevel(PlayerInfomation.Instance.Level);

        PilotCardItemInfo tPilotCard = null;                            // Pilot Card Skin \uAD00\uB828
        int iIndex = PlayerInfomation.Instance.EquipPCard;      // Pilot Card Skin \uAD00\uB828
        int lv = 0;
        // The pilot card level is computed from the card's stored experience through the out
        // parameter lv. A card that is not in the inventory is reported as index 0, level 0.
        if (PlayerInfomation.Instance.Inven.ContainsKey(iIndex))
        {
            int iLevelUp = 0;
            int iTotalExp = 0;
            int iSkillNameID = 0;
            PilotCard.CalculatePilotCardLv(iIndex, PlayerInfomation.Instance.Inven[iIndex].PCardExp, out iLevelUp, out iTotalExp, out lv, out iSkillNameID);
        }
        else
        {
            iIndex = 0;
            lv = 0;
        }

        NetworkManager.NotifyCurrentPilotCardInfo(iIndex, lv);

        string strUserNickName;
        // The nickname falls back from the player record, to the social login name in appointed
        // battles, to "Unknown".
        if (PlayerInfomation.Instance.Nickname != null)
        {
            strUserNickName = PlayerInfomation.Instance.Nickname;
        }
        else if (AppointBattleFlag)
        {
            strUserNickName = global::SocialManager.Instance.LocalUserInfo.NickName;
        }
        else
        {
            strUserNickName = "Unknown";
        }

        NetworkManager.NotifyUserNickName(strUserNickName);
        NetworkManager.NotifyUserVictoryMessage(VictoryMessage);
        NetworkManager.NotifyUserEquipItemIndex(PlayerInfomation.Instance.EquipPilot, PlayerInfomation.Instance.EquipTurret);

        switch (BattleType)
        {
            case BattleTypeTAG.Random:
                // This compares enum order: random battles requested below Topgun report the
                // weekly record and win streak, and anything from Topgun up reports zeros.
                if (BattleRequest < BattleRequestTAG.Topgun)
                {
                    NetworkManager.NotifyUserWinlossInformation(
                     PlayerInfomation.Instance.WeeklyPlayCount,
                     PlayerInfomation.Instance.WeeklyVictoryCount,
                     PlayerInfomation.Instance.WeeklyDefeatCount,
                     PlayerInfomation.Instance.PVP_ConsecutiveVictory);
                }
                else
                {
                    NetworkManager.NotifyUserWinlossInformation(
                        0,
                        0,
                        0,
                        0);
                }
                break;
            case BattleTypeTAG.Topgun:
                // League battles report league play, win and loss counts and rank only when the
                // request matches the battle type; a mismatch reports zeros.
                if (BattleRequest == BattleRequestTAG.Topgun)
                {
                    NetworkManager.NotifyUserWinlossInformation(
                        PlayerInfomation.Instance.PreLeaguePlayCount,
                        PlayerInfomation.Instance.PreLeagueVictoryCount,
                        PlayerInfomation.Instance.PreLeagueDefeatCount,
                        PlayerInfomation.Instance.PreLeagueMyRank);
                }
                else
                {
                    NetworkManager.NotifyUserWinlossInformation(
                        0,
                        0,
                        0,
                        0);
                }
                break;
            case BattleTypeTAG.RegularLeague:
                if (BattleRequest == BattleRequestTAG.RegularLeague)
                {
                    NetworkManager.NotifyUserWinlossInformation(
                        PlayerInfomation.Instance.RegularLeaguePlayCount,
                        PlayerInfomation.Instance.RegularLeagueVictoryCount,
                        PlayerInfomation.Instance.RegularLeagueDefeatCount,
                        PlayerInfomation.Instance.RegularLeagueMyRank);
                }
                else
                {
                    NetworkManager.NotifyUserWinlossInformation(
                        0,
                        0,
                        0,
                        0);
                }
                break;
            default:
                NetworkManager.NotifyUserWinlossInformation(
                    PlayerInfomation.Instance.WeeklyPlayCount,
                    PlayerInfomation.Instance.WeeklyVictoryCount,
                    PlayerInfomation.Instance.WeeklyDefeatCount,
                    PlayerInfomation.Instance.PVP_ConsecutiveVictory);
                break;
        }

        // The aircraft level sent is the movement plus HP upgrade levels. For example, 3 + 4 = 7.
        Invenitem tempInvenitem = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipAircraft];
        Invenitem tempTurretInvenitem = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipTurret];

        NetworkManager.NotifySelectAircraft(
            PlayerInfomation.Instance.EquipAircraft,
            tempInvenitem.MOVLevel + tempInvenitem.HPLevel);

        // The equipped skin is sent only if the aircraft's skin list contains it; otherwise skin 0
        // is sent.
        int skinIdx = 0;
        CItemFighter pFighterData = new CItemFighter();
        pFighterData = DataTable.Instance.m_mapItemFighter[PlayerInfomation.Instance.EquipAircraft];
        for (int i = 0; i < pFighterData.SkinData.Count; i++)
        {
            if (pFighterData.SkinData[i].Index == PlayerInfomation.Instance.EquipSkin)
            {
                skinIdx = PlayerInfomation.Instance.EquipSkin;
            }
        }

        NetworkManager.NotifySelectAircraftSkin(PlayerInfomation.Instance.EquipAircraft,
         tempInvenitem.MOVLevel + tempInvenitem.HPLevel,
         skinIdx);

        // The turret is reported with its damage plus cooldown levels as the total, and its damage
        // level separately.
        NetworkManager.NotifySelectMachinegun(
            PlayerInfomation.Instance.EquipTurret,
            tempTurretInvenitem.TDDMGLevel + tempTurretInvenitem.CDGLevel,
            tempTurretInvenitem.TDDMGLevel);

        CItemFighter pGetFighter = null;
        pGetFighter = DataTable.Instance.m_mapItemFighter[PlayerInfomation.Instance.EquipAircraft];

        // \uC7A5\uCC29\uBBF8\uC0AC\uC77C\uC744 \uC7A5\uCC29\uD558\uC9C0 \uC54A\uC740 \uC0C1\uD0DC\uC5D0\uC11C \uBA54\uC77C\uB9AC \uBA54\uC2DC\uC9C0 \uD638\uCD9C\uC2DC 0\uBC88 \uC5D0\uB7EC(insert into missilemessage -> data truncation)
        if (PlayerInfomation.Instance.EquipItem4 < 5000000)
        {
            PlayerInfomation.Instance.EquipItem4 = 5000000;
        }

        Invenitem tempMissileInvenitem = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipItem4];
        // The missile count is capped by both the aircraft's slots and the amount owned. For
        // example, 4 slots and 2 missiles send 2.
        int fighterMissleSlot = (int)Mathf.Min((float)pGetFighter.MissileSlot, (float)tempMissileInvenitem.Amount);

        NetworkManager.NotifySelectMissile(
            PlayerInfomation.Instance.EquipItem4,
            fighterMissleSlot);

        // Sent last, after all other user info notifications.
        NetworkManager.NotifyCompleteUserInfoSending();
    }
}

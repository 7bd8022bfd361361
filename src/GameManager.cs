/*
 * Draws an immediate-mode debug overlay and runs the on-screen battle countdown for the game
 * manager, all from Unity's OnGUI callback. When the log menu is enabled, a toggle opens a grid of
 * test buttons that call into the game manager and its singleton managers. Those buttons can start
 * tutorials, fire skills, swap aircraft, send social requests and open popups. The buttons are
 * stacked top to bottom from one shared rect, and a column wraps to the left when it would pass
 * the bottom of the screen. Below the menu, the code trims and draws the game, error and gear-cost
 * text logs, and updates the countdown labels and sounds once per whole second. It also shows text
 * fields that parse six gear-cost integers into fields of the class.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using UnityEngine;
using System.Security;

using ICSharpCode.SharpZipLib.Zip;
using LitJson;

public partial class GameManager : GameEventDelegate
{
	/// <summary>
	/// Unity may call this several times per frame, once per GUI event, so everything here redraws
	/// from the current field values. GUI.Button returns true only for the click event, so each
	/// action fires once per click, not once per call.
	/// </summary>
	void OnGUI()
	{
		// The outer switch. When UseLogMenu is false, this Show/Hide toggle is not drawn, but
		// everything below still runs on its own flags.
		if ( UseLogMenu )
		{
			// The toggle sits in slot 0 of the stack, at the base position. The Game Log button
			// below takes slot 1.
			Rect rect = new Rect( DevMenuBasePosX, DevMenuBasePosY, DevMenuButtonWidth, DevMenuButtonHeight );
			
			if ( GUI.Button( rect, ( IsDisplayLogMenuButton ? "Hide Menu" : "Show Menu" ) ) )
			{
				// Flips the flag that the toggle's label reads, so on the next redraw the caption
				// changes between "Show Menu" and "Hide Menu".
				IsDisplayLogMenuButton = ( IsDisplayLogMenuButton == false ) ? true : false; 
			}
		}

        if (DisplayLogMenuButton)
        {
            // Sets how many line breaks each text log may keep, from the screen height in integer
            // steps of 20. For example, a 1080-pixel screen gives (1080 - 100) / 20 + 5 = 49 + 5 =
            // 54. The value is only recomputed while the menu is open; the log trimming further
            // down uses whatever value was last stored.
            LogNewLineLimit = (Screen.height - 100) / 20 + 5;

            // This rect is reused for every later button. Only y, and x when a column wraps,
            // change from here on.
            Rect rect = new Rect(DevMenuBasePosX, DevMenuBasePosY + DevMenuButtonSpace * 1, DevMenuButtonWidth, DevMenuButtonHeight);
            if (GUI.Button(rect, "Game Log"))
            {
                DisplayGameMessage = (DisplayGameMessage == false) ? true : false;
            }

            // Stacking resumes at slot 4, so slots 2 and 3 of the first column stay blank. Each
            // button takes the slot value and post-increments it.
            int GUIButtonIndex = 4;
            // Unity objects compare as false when missing or destroyed. Without an asset bundle
            // manager this button is skipped and does not use up a slot.
            if (AssetBundleManager.Instance)
            {
                // The placement pattern repeats before every button: y = base + spacing × slot. If
                // the button's bottom edge would pass the screen height, the slot resets to 0 and
                // the column moves one button width plus 10 pixels to the left. For example, with
                // base 10, spacing 60, height 50 and a 600-pixel screen, slot 9 gives y 550 and a
                // bottom edge of 600, which is not over the screen height, so it stays. Slot 10
                // gives 610, so it wraps to slot 0 of the next column and the counter moves on to
                // 1.
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);

                if (rect.y + DevMenuButtonHeight > Screen.height)
                {
                    GUIButtonIndex = 0;
                    rect.x -= DevMenuButtonWidth + 10.0f;
                    rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                }

                if (GUI.Button(rect, "AssetBundle\nLog"))
                {
                    // Toggles the asset bundle manager's own log display. That display is drawn by
                    // the manager, not by this method.
                    AssetBundleManager.Instance.DisplayAssetBundleMessage = (AssetBundleManager.Instance.DisplayAssetBundleMessage == false) ? true : false;
                }
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);

            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
			// Checks where the string pack resource can be loaded from and only logs the result.
			// Nothing here keeps or parses the loaded asset.
			if( GUI.Button( rect, "string Log" ) )
			{
				
				XmlDocument document = new XmlDocument();
				TextAsset stringPack = null;
                LogManager.ShowLogWarning(AssetBundleManager.Instance ? "AssetbundleManager is not nullptr" : "AssetbundleManager is nullptr" );
                // The asset bundle path is tried only when the manager exists and is not set to
                // test the string pack from local data.
                if (AssetBundleManager.Instance && AssetBundleManager.Instance.StringPackTestFromLocal == false)
                {
                    LogManager.ShowLogWarning("InitializeForStringPack Localize : Try!  Load AssetBundle StringPack  ");
                    stringPack =  AssetBundleManager.Instance.LoadResourceOfAssetBundle("Localization", "StringPack") as TextAsset;
                }
                // Falls back to the StringPack asset under Resources when the bundle path was
                // skipped or did not return a TextAsset. The 'as' cast turns any other asset type
                // into null.
                if (stringPack == null)
                {
                    LogManager.ShowLogWarning("InitializeForStringPack Localize : Found Not Asset Bundle ");
                    stringPack = Resources.Load("StringPack") as TextAsset;
                }
                if (stringPack == null)
                {
                    LogManager.ShowLogWarning("StringPack is null");
                }
                // Logs the TextAsset reference itself. Unity's string conversion of the asset is
                // what appears in the log, not a separately read text.
                Debug.Log("TextAsset===" + stringPack);
			}


            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Error Log"))
            {
                DisplayErrorMessage = (DisplayErrorMessage == false) ? true : false;
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Retreat"))
            {
                // Retreat, Walkover and the tutorial starters hand straight off to GameManager
                // members. Their effects come from those methods, not from this menu.
                RetreatBattle();
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Warkover"))
            {
				Walkover();
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Start\nTutorial"))
            {
                // The four tutorial buttons differ only in the number passed to StartTutorial: 1,
                // 2, 3 or 4.
                StartTutorial(1);
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Start\nNewTutorial2"))
            {
                StartTutorial(2);
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Start\nNewTutorial3"))
            {
                StartTutorial(3);
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Start\nNewTutorial4"))
            {
                StartTutorial(4);
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Start\nHpZero"))
            {
                // Needs a live player aircraft script. The tutorial index is read through
                // InGameTutorialSceneFrame.Instance without a null check here.
                if (PlayerAircraftScript != null)
                {
                    // During the tutorial whose index is ETutorialIndex.Fourth, the button sets
                    // the HP to 999. In every other case it sets the HP to 0.
                    if (InGameTutorialSceneFrame.Instance.InGameEvent.InGameTutorialIndex != (int)ETutorialIndex.Fourth)
                    {
                        PlayerAircraftScript.AirCraftHP = 0;
                    }
                    else
                    {
                        PlayerAircraftScript.AirCraftHP = 999;
                    }
                }
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Start\nMission"))
            {
                StartMission();
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Battle\nStatus"))
            {
                // The toggled flag is read at the end of the menu section, where it makes
                // DrawBattleStatsEditUI run on each call.
                ShowBattleStatsInfo = (ShowBattleStatsInfo == false) ? true : false;
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }

            if (GUI.Button(rect, "Check\n Server\n Address"))
            {
                // Appends to the game message text, so the addresses show up in the Game Log
                // overlay, which is trimmed and drawn below.
                Instance.GameMessage += "Webserver Address: " + NetworkManager.Instance.WebServerURL + " | p2P Address: " + NetworkManager.Instance.P2PServerIP + "\n";
            }
            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }

            if (GUI.Button(rect, "Global\nMsg"))
            {
                // Builds one toast from the global message table for a fixed type, output type and
                // index, then pushes it the same way a received message would be pushed.
                int type = (int)EGlobalMessageType.GMT_SHOW_BOSS;
                string message = string.Empty;
                int nMessageNum = -1;
                int OutputType = (int)EGlobalMessageOutputType.GMMSG_ALARM;
                int Index = 1000204;

                // The local user's nickname is passed to the argument conversion below, which
                // fills it into the message template.
                string name = SocialManager.LocalUserInfo.NickName;

                // The toast starts with an empty message. Its Message, OutputType and Type are
                // only overwritten, and it is only pushed, when a string is found and the
                // conversion gives non-empty text.
                ToastData toastData = new ToastData(message, type, OutputType);

                // CheckTypeGlobalValue is checked before the table is indexed with [type][Index]
                // on the next line, and StringDictionary.IsContain is checked before GetString.
                // Skipping either check would index or look up an entry that may not exist.
                if (AssetBundleManager.CheckTypeGlobalValue((EGlobalMessageType)type, Index))
                {
                    nMessageNum = DataTable.Instance.m_GlobalMessageData[type][Index].StringNum;

                    if (StringDictionary.IsContain(nMessageNum))
                    {
                        message = StringDictionary.GetString(nMessageNum);
                        message = AssetBundleManager.Instance.ConvertArgumentForGlobalMessage(message, (EGlobalMessageType)type, name, Index);

                        // An empty converted message, or a string number of -1 taken from the
                        // table, only logs a warning. No toast is queued.
                        if (string.IsNullOrEmpty(message) || nMessageNum == -1)
                        {
                            LogManager.ShowLogWarning("==========================================================================");
                            LogManager.ShowLogWarning("OnNotifyTypeGlobalMessage()::UnDefined String Number Or nValue Index  \n");
                            LogManager.ShowLogWarning("==========================================================================");
                        }
                        else
                        {
                            toastData.Message = message;
                            toastData.OutputType = (EGlobalMessageOutputType)OutputType;
                            toastData.Type = type;

                            if (GlobalMsgMgr != null)
                            {
                                // The push is wrapped in StartInsert and EndInsert on the global
                                // message manager, and only when that manager exists.
                                GlobalMsgMgr.StartInsert();

                                GlobalMsgMgr.PushMessage(toastData);

                                GlobalMsgMgr.EndInsert();
                            }
                        }
                    }
                }
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "R.B. Buy\n Popup"))
            {
                // Both random box popups are opened with newly constructed info objects that have
                // no fields set here, so they show whatever the default values produce.
                if (MainUI != null)
                {
                    DetailRandomBoxInfo detailRandomBoxInfo = new DetailRandomBoxInfo();
                    MainUI.StartRandomBoxBuyPopup(detailRandomBoxInfo);
                }
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "R.B Reward\n Popup"))
            {
                if (MainUI != null)
                {
                    OpenRandomBoxInfo openRandomBoxInfo = new OpenRandomBoxInfo();
                    MainUI.StartRandomBoxResultPopup(openRandomBoxInfo);
                }
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "PCard\n R.Ani"))
            {
                // The four pilot card animation buttons build the same kind of info object and
                // differ only in the values set. This one, "R.Ani", is the only one whose
                // TargetIndex differs from Index. It raises the level from 1 to 2, the experience
                // from 0 to 3 and the enchant level from 0 to 1.
                ReceviedPilotCardInfo detailPilotCardInfo = new ReceviedPilotCardInfo();
                detailPilotCardInfo.Index = 3500100;
                detailPilotCardInfo.TargetIndex = 3500101;
                detailPilotCardInfo.IsNewPCard = (int)EPilotCardChangeType.NEW;
                detailPilotCardInfo.LvUpBegin = 1;
                detailPilotCardInfo.LvUpEnd = 2;
                detailPilotCardInfo.LvUpExpBegin = 0;
                detailPilotCardInfo.LvUpExpEnd = 3;
                detailPilotCardInfo.EnchantLvBegin = 0;
                detailPilotCardInfo.EnchantLvEnd = 1;

                // MainUI is used here without the null check that the random box buttons above
                // make.
                MainUI.StartPilotCardAnimation(detailPilotCardInfo);
            }
            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "PCard\n E.Ani"))
            {
                ReceviedPilotCardInfo detailPilotCardInfo = new ReceviedPilotCardInfo();
                detailPilotCardInfo.Index = 3500100;
                // "E.Ani" keeps the same index as the target. It moves the level from 1 to 2, the
                // experience from 0 to 3 and the enchant level from 0 to 1.
                detailPilotCardInfo.TargetIndex = 3500100;
                detailPilotCardInfo.IsNewPCard = (int)EPilotCardChangeType.NEW;
                detailPilotCardInfo.LvUpBegin = 1;
                detailPilotCardInfo.LvUpEnd = 2;
                detailPilotCardInfo.LvUpExpBegin = 0;
                detailPilotCardInfo.LvUpExpEnd = 3;
                detailPilotCardInfo.EnchantLvBegin = 0;
                detailPilotCardInfo.EnchantLvEnd = 1;

                MainUI.StartPilotCardAnimation(detailPilotCardInfo);
            }
            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "PCard\n Lv.Ani"))
            {
                ReceviedPilotCardInfo detailPilotCardInfo = new ReceviedPilotCardInfo();
                detailPilotCardInfo.Index = 3500100;
                detailPilotCardInfo.TargetIndex = 3500100;
                detailPilotCardInfo.IsNewPCard = (int)EPilotCardChangeType.NEW;
                detailPilotCardInfo.LvUpBegin = 1;
                detailPilotCardInfo.LvUpEnd = 2;
                detailPilotCardInfo.LvUpExpBegin = 0;
                detailPilotCardInfo.LvUpExpEnd = 1;
                detailPilotCardInfo.EnchantLvBegin = 0;
                // "Lv.Ani" moves the level from 1 to 2 and the experience from 0 to 1, and leaves
                // the enchant level at 0.
                detailPilotCardInfo.EnchantLvEnd = 0;

                MainUI.StartPilotCardAnimation(detailPilotCardInfo);
            }
            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "PCard\n G.Ani"))
            {
                ReceviedPilotCardInfo detailPilotCardInfo = new ReceviedPilotCardInfo();
                detailPilotCardInfo.Index = 3500100;
                detailPilotCardInfo.TargetIndex = 3500100;
                detailPilotCardInfo.IsNewPCard = (int)EPilotCardChangeType.NEW;
                detailPilotCardInfo.LvUpBegin = 1;
                // "G.Ani" sets every begin value equal to its end value: level 1 to 1, experience
                // 0 to 0, enchant 0 to 0.
                detailPilotCardInfo.LvUpEnd = 1;
                detailPilotCardInfo.LvUpExpBegin = 0;
                detailPilotCardInfo.LvUpExpEnd = 0;
                detailPilotCardInfo.EnchantLvBegin = 0;
                detailPilotCardInfo.EnchantLvEnd = 0;

                MainUI.StartPilotCardAnimation(detailPilotCardInfo);
            }


            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
			// The caption shows the current NPCMenuButton value, and a click inverts it.
			if (GUI.Button(rect, NPCMenuButton ? "NPC On" : "NPC Off"))
			{
				NPCMenuButton = !NPCMenuButton;
			}
			rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
			if( rect.y + DevMenuButtonHeight > Screen.height )
			{
				GUIButtonIndex = 0;
				rect.x -= DevMenuButtonWidth + 10.0f;
				rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
			}
			if( GUI.Button( rect, "Change\n Pilot" ) )
			{
				LogManager.ShowLog( "Check Choose Pilot" );
				// Loads the ChoicePilot prefab from Resources and creates it at z = -2.6. It is
				// parented under MainUI and renamed, so it can be found by the name
				// "ChoicePilotResources". The component is fetched, but nothing else is done with
				// it in this method.
				var main = Resources.Load("ChoicePilot");
				Vector3 pos = new Vector3( 0, 0, -2.6f );
				GameObject Bolt = ( GameObject )Instantiate( main, pos, Quaternion.identity );
				ChoicePilot popup = Bolt.GetComponent<ChoicePilot>();
				Bolt.transform.parent = MainUI.gameObject.transform;
				Bolt.name = "ChoicePilotResources";
			}

			rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
			if( rect.y + DevMenuButtonHeight > Screen.height )
			{
				GUIButtonIndex = 0;
				rect.x -= DevMenuButtonWidth + 10.0f;
				rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
			}
			// Both friend logging buttons read and flip flags stored on the SocialManager
			// singleton. Their captions therefore show that manager's current state, not a local
			// copy.
			if( GUI.Button( rect, SocialManager.Instance.IsLoggingAppFriendDetailInfo ? "App Friend\nLog On" : "App Friend\nLog Off" ) )
			{
				SocialManager.Instance.IsLoggingAppFriendDetailInfo = !SocialManager.Instance.IsLoggingAppFriendDetailInfo;
			}
			rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
			if( rect.y + DevMenuButtonHeight > Screen.height )
			{
				GUIButtonIndex = 0;
				rect.x -= DevMenuButtonWidth + 10.0f;
				rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
			}
			if( GUI.Button( rect, SocialManager.Instance.IsLoggingFriendDetailInfo ? "Friend\nLog On" : "Friend\nLog Off" ) )
			{
				SocialManager.Instance.IsLoggingFriendDetailInfo = !SocialManager.Instance.IsLoggingFriendDetailInfo;
			}

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }

            // The caption follows TestMatchingNormalflag, and a click inverts it.
            if (GUI.Button(rect, TestMatchingNormalflag ? "PvP Match\nOn" : "PvP Match\nOff"))
            {
                TestMatchingNormalflag = !TestMatchingNormalflag;
            }


            // Keeps only the last 11 characters of the selected fighter resource name so that it
            // fits on the button. For example, a 15-character name becomes Substring(4, 11). Names
            // of 11 characters or fewer are shown whole.
            string text = TestFighterResourceName_[TestFighterResourceNameIndex_];
            int index = 11;
            if (text.Length > index)
            {
                text = text.Substring(text.Length - index, index);
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "[ Fighter ]\n" + text))
            {
                // Steps through the fighter name array and goes back to 0 after the last entry.
                // The array is indexed above before this check runs, so the stored index has to be
                // valid on entry.
                ++TestFighterResourceNameIndex_;
                if (TestFighterResourceNameIndex_ >= TestFighterResourceName_.Length)
                    TestFighterResourceNameIndex_ = 0;
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "[ Weapon ]\n" + TestTurretResourceName_[TestTurretResourceNameIndex_]))
            {
                // Cycles the weapon resource index the same way. The full name is shown, with no
                // shortening.
                ++TestTurretResourceNameIndex_;
                if (TestTurretResourceNameIndex_ >= TestTurretResourceName_.Length)
                    TestTurretResourceNameIndex_ = 0;
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            // This button and the next both toggle IsSkinEnchantTestMode_ with the same caption,
            // and each one takes its own slot.
            if (GUI.Button(rect, IsSkinEnchantTestMode_ ? "SkinEnchant\nTest On" : "SkinEnchant\nTest Off"))
            {
                IsSkinEnchantTestMode_ = !IsSkinEnchantTestMode_;
            }


            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, IsSkinEnchantTestMode_ ? "SkinEnchant\nTest On" : "SkinEnchant\nTest Off"))
            {
                IsSkinEnchantTestMode_ = !IsSkinEnchantTestMode_;
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Gamecenter\nLogin"))
            {
                // The three social buttons check that SocialManager.Instance exists before calling
                // it. The request buttons further down call it directly.
                if (SocialManager.Instance)
                {
                    SocialManager.Instance.GamecenterLogin();
                }
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Show\nAchecivment"))
            {
                if (SocialManager.Instance)
                {
                    SocialManager.Instance.ShowAchievements();
                }
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Show\nLeaderBoard"))
            {
                if (SocialManager.Instance)
                {
                    SocialManager.Instance.ShowLeaderboard();
                }
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Tutorial\nClear"))
            {
				// Reports the tutorial as finished with step PERFECT_TUTORIAL_END and all four
				// step counters set to zero. The tutorial manager only acts if MainUI already has
				// one.
				ServerManager.Instance.SendTutorialNum(122, (int)ETutorialStepIndex.PERFECT_TUTORIAL_END, 0, 0, 0, 0, "NR");

				if (Instance.MainUI.TutorialManager)
                {
                    Instance.MainUI.TutorialManager.DoAction();
                }
                AssetBundleManager.Instance.SetNanigansTraking("tutorial");
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Tutorial\nLevel_5"))
            {
                // Sends the player's current campaign, arena, plane and turret tutorial steps
                // unchanged. StartTutorialManager is then called before DoAction. Here
                // TutorialManager is used without the null check that the Tutorial Clear button
                // makes.
                ServerManager.Instance.SendTutorialNum(200, 1, 
                    PlayerInfomation.Instance.TutorialCampaignStep, 
                    PlayerInfomation.Instance.TutorialArenaStep, 
                    PlayerInfomation.Instance.TutorialPlaneStep, 
                    PlayerInfomation.Instance.TutorialTurretStep, "NR");

                MainUI.StartTutorialManager();
                Instance.MainUI.TutorialManager.DoAction();
            }
            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Tutorial\nLevel_10"))
            {
				// The same sequence as Level_5, but with the tutorial number 201 and step READY in
				// place of 200 and 1.
				ServerManager.Instance.SendTutorialNum(201, (int)ETutorialStepIndex.READY,
                    PlayerInfomation.Instance.TutorialCampaignStep, 
                    PlayerInfomation.Instance.TutorialArenaStep, 
                    PlayerInfomation.Instance.TutorialPlaneStep, 
                    PlayerInfomation.Instance.TutorialTurretStep, "NR");

                MainUI.StartTutorialManager();
                Instance.MainUI.TutorialManager.DoAction();
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Request\nSendMessage"))
            {
                // The three message requests pass fixed test text. The send and challenge requests
                // also pass a fixed recipient string.
                SocialManager.Instance.RequestSendMessage("WTF TEST", "100000000000001");
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Request\nBragMessage"))
            {
                SocialManager.Instance.RequestBragMessage("WTF Brag TEST");
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Request\nchalMessage"))
            {
                SocialManager.Instance.RequestChallengeMessage("WTF chal TEST", "100000000000001");
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Request\nSendWish"))
            {
                // Wish and Gift both go through SendGift and differ only in the string passed.
                SocialManager.Instance.SendGift("Wish");
            }

            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }
            if (GUI.Button(rect, "Request\nSendGift"))
            {
                SocialManager.Instance.SendGift("Gift");
            }

            // The slot is moved forward here without drawing a button. The next block moves it
            // again, so one empty slot separates the battle buttons from those above.
            rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            if (rect.y + DevMenuButtonHeight > Screen.height)
            {
                GUIButtonIndex = 0;
                rect.x -= DevMenuButtonWidth + 10.0f;
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
            }

            // The buttons from here on are only drawn while a battle is being fought, so outside a
            // battle they take up no slots.
            if (IsFightingOnBattle)
            {
                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                if (rect.y + DevMenuButtonHeight > Screen.height)
                {
                    GUIButtonIndex = 0;
                    rect.x -= DevMenuButtonWidth + 10.0f;
                    rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                }
                if (GUI.Button(rect, "P.Fighter\nChange"))
                {
                    // Random.Range with integer bounds leaves out the upper bound, so the base is
                    // 10004, 10005 or 10006. That gives resource IDs 1000401, 1000501 or 1000601.
                    // The gun index is 100 × 20001–20003, which is 2000100 to 2000300.
                    int resID = 1 + (100 * (UnityEngine.Random.Range(10004, 10007)));
                    int Gunindex = 100 * (UnityEngine.Random.Range(20001, 20004));
                    ChangePlayerAircraft(resID, Gunindex);
                }

                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                if (rect.y + DevMenuButtonHeight > Screen.height)
                {
                    GUIButtonIndex = 0;
                    rect.x -= DevMenuButtonWidth + 10.0f;
                    rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                }
                if (GUI.Button(rect, "E.Fighter\nChange"))
                {
                    // The enemy fighter uses the same three resource IDs as the player fighter,
                    // without a gun index.
                    int resID = 1 + (100 * (UnityEngine.Random.Range(10004, 10007)));
                    ChangeEnemyAircraft(resID);
                }

                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                if (rect.y + DevMenuButtonHeight > Screen.height)
                {
                    GUIButtonIndex = 0;
                    rect.x -= DevMenuButtonWidth + 10.0f;
                    rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                }
                if (GUI.Button(rect, "NPC\nChange"))
                {
                    // rand is 1–49 and rand2 is 1–5, both with the upper bound left out. The
                    // combined index therefore runs from 1 × 100 + 1 = 101 to 49 × 100 + 5 = 4905.
                    int rand = UnityEngine.Random.Range(1, 50);
                    int rand2 = UnityEngine.Random.Range(1, 6);
                    int paramindex = rand * 100 + rand2;
                    ChangeNPC(paramindex);
                }


                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                if (rect.y + DevMenuButtonHeight > Screen.height)
                {
                    GUIButtonIndex = 0;
                    rect.x -= DevMenuButtonWidth + 10.0f;
                    rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                }
                // Chooses the target for every skill button below. When true, the player-side Use…
                // methods run. When false, the matching On… methods run for the enemy.
                if (GUI.Button(rect, (IsTestSkillOfPlayer ? "Test Skill\nOf Player" : "Test Skill\nOf Enemy")))
                {
                    IsTestSkillOfPlayer = !IsTestSkillOfPlayer;
                }

                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                if (rect.y + DevMenuButtonHeight > Screen.height)
                {
                    GUIButtonIndex = 0;
                    rect.x -= DevMenuButtonWidth + 10.0f;
                    rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                }
                if (GUI.Button(rect, "Missile"))
                {
                    if (IsTestSkillOfPlayer)
                    {
                        // The player missile needs the launcher script to exist. The enemy path
                        // calls OnLaunchSpecialMissile with no check.
                        if (PlayerMissileLauncherScript)
                        {
                            PlayerMissileLauncherScript.LaunchSpecialMissile();
                        }
                    }
                    else
                    {
                        OnLaunchSpecialMissile();
                    }
                }

                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                if (rect.y + DevMenuButtonHeight > Screen.height)
                {
                    GUIButtonIndex = 0;
                    rect.x -= DevMenuButtonWidth + 10.0f;
                    rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                }
                if (GUI.Button(rect, "Repair"))
                {
                    if (IsTestSkillOfPlayer)
                    {
                        RepairPlayerHP(1000);
                    }
                    else
                    {
                        OnRepairEnemyHP(1000);
                    }
                }

                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                if (rect.y + DevMenuButtonHeight > Screen.height)
                {
                    GUIButtonIndex = 0;
                    rect.x -= DevMenuButtonWidth + 10.0f;
                    rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                }
                if (GUI.Button(rect, "Boost"))
                {
                    if (IsTestSkillOfPlayer)
                    {
                        // Boost passes 1.5 and 5.0 on both sides. Dodge below passes 0.5 on both
                        // sides.
                        UseBoost(1.5f, 5.0f);
                    }
                    else
                    {
                        OnUseBoost(1.5f, 5.0f);
                    }
                }

                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                if (rect.y + DevMenuButtonHeight > Screen.height)
                {
                    GUIButtonIndex = 0;
                    rect.x -= DevMenuButtonWidth + 10.0f;
                    rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                }
                if (GUI.Button(rect, "Dodge"))
                {
                    if (IsTestSkillOfPlayer)
                    {
                        UseDodging(0.5f);
                    }
                    else
                    {
                        OnUseDodging(0.5f);
                    }
                }


                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                if (rect.y + DevMenuButtonHeight > Screen.height)
                {
                    GUIButtonIndex = 0;
                    rect.x -= DevMenuButtonWidth + 10.0f;
                    rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                }
                if (GUI.Button(rect, "Missile\nShield"))
                {
                    if (IsTestSkillOfPlayer)
                    {
                        // The missile shield passes zeros for both values. The turret shield below
                        // passes 0 and 5.
                        UseMissileShield(0.0f, 0.0f);
                    }
                    else
                    {
                        OnUseMissileShield(0.0f, 0.0f);
                    }
                }

                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                if (rect.y + DevMenuButtonHeight > Screen.height)
                {
                    GUIButtonIndex = 0;
                    rect.x -= DevMenuButtonWidth + 10.0f;
                    rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                }
                if (GUI.Button(rect, "Turret\nShield"))
                {
                    if (IsTestSkillOfPlayer)
                    {
                        UseTurretShield(0.0f, 5.0f);
                    }
                    else
                    {
                        OnUseTurretShield(0.0f, 5.0f);
                    }
                }

                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                if (rect.y + DevMenuButtonHeight > Screen.height)
                {
                    GUIButtonIndex = 0;
                    rect.x -= DevMenuButtonWidth + 10.0f;
                    rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                }
                if (GUI.Button(rect, "En. Turret\nDamage"))
                {
                    if (IsTestSkillOfPlayer)
                    {
                        // The player enchant methods take two values, 2.0 and 5.0 for damage. The
                        // enemy versions take only the second value.
                        UseTurretDamageEnchant(2.0f, 5.0f);
                    }
                    else
                    {
                        OnUseTurretDamageEnchant(5.0f);
                    }
                }

                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                if (rect.y + DevMenuButtonHeight > Screen.height)
                {
                    GUIButtonIndex = 0;
                    rect.x -= DevMenuButtonWidth + 10.0f;
                    rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                }
                if (GUI.Button(rect, "En. Turret\nCritical"))
                {
                    if (IsTestSkillOfPlayer)
                    {
                        // The critical enchants pass 100 and 5 to the player method and only 5 to
                        // the enemy method, the same pattern as the damage enchants.
                        UseTurretCriticalPossibilityEnchant(100.0f, 5.0f);
                    }
                    else
                    {
                        OnUseTurretCriticalPossibilityEnchant(5.0f);
                    }

                }


                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                if (rect.y + DevMenuButtonHeight > Screen.height)
                {
                    GUIButtonIndex = 0;
                    rect.x -= DevMenuButtonWidth + 10.0f;
                    rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                }
                if (GUI.Button(rect, "En. Missile\nDamage"))
                {
                    if (IsTestSkillOfPlayer)
                    {
                        UseMissileDamageEnchant(2.0f, 5.0f);
                    }
                    else
                    {
                        OnUseMissileDamageEnchant(5.0f);
                    }
                }

                rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                if (rect.y + DevMenuButtonHeight > Screen.height)
                {
                    GUIButtonIndex = 0;
                    rect.x -= DevMenuButtonWidth + 10.0f;
                    rect.y = DevMenuBasePosY + DevMenuButtonSpace * (GUIButtonIndex++);
                }
                if (GUI.Button(rect, "En. Missile\nCritical"))
                {
                    if (IsTestSkillOfPlayer)
                    {
                        UseMissileCriticalPossibilityEnchant(100.0f, 5.0f);
                    }
                    else
                    {
                        OnUseMissileCriticalPossibilityEnchant(5.0f);
                    }
                }
            }
        }

		if( ShowBattleStatsInfo )
		{
			DrawBattleStatsEditUI();
		}

		// EnableGameMessage controls trimming and DisplayGameMessage controls drawing. A log can
		// keep being trimmed while it is hidden.
		if(EnableGameMessage)
		{
			List<int> indexarray = new List<int>();
			// Collects the position of every line break. Stepping from i + 1 makes sure each break
			// is found exactly once.
			for(int i = GameMessage.IndexOf('\n', 0); i != -1; i = GameMessage.IndexOf('\n', i+1))
			{
				indexarray.Add(i);
			}

            if (indexarray.Count > LogNewLineLimit)
			{
				// Cuts everything up to and including the break at position Count − limit, then
				// adds a header. For example, with 60 breaks and a limit of 54, the cut ends at
				// the seventh break. That keeps 53 original breaks plus the header's 2, which is
				// 55. On later calls the count is still over the limit, so the cut removes the old
				// header and the same header is added again.
				int index = indexarray[indexarray.Count - LogNewLineLimit];
				GameMessage = "\n[Game Message]\n" + GameMessage.Remove(0,index + 1);
			}

			if( DisplayGameMessage )
			{
				// Drawn twice: first in the shadow style shifted 2 pixels right, then in the main
				// style. This gives the text an outline-like shadow.
				GUI.Label( new Rect( 12, 25, Screen.width - 8, Screen.height - 10 ), GameMessage, ShadowTextStyle);
				GUI.Label( new Rect( 10, 25, Screen.width - 10, Screen.height - 10 ), GameMessage, TextStyle);
			}
		}

        // The error log has no separate enable flag. While it is shown it is trimmed, drawn and
        // given a close button, using the same logic as the game log.
        if (DisplayErrorMessage)
        {
            List<int> indexarray = new List<int>();
            for (int i = ErrorMessage.IndexOf('\n', 0); i != -1; i = ErrorMessage.IndexOf('\n', i + 1))
            {
                indexarray.Add(i);
            }

            if (indexarray.Count > LogNewLineLimit)
            {
                int index = indexarray[indexarray.Count - LogNewLineLimit];
                ErrorMessage = "\n[Error Message]\n" + ErrorMessage.Remove(0, index + 1);
            }

            GUI.Label(new Rect(12, 25, Screen.width - 8, Screen.height - 10), ErrorMessage, ShadowTextStyle);
            GUI.Label(new Rect(10, 25, Screen.width - 10, Screen.height - 10), ErrorMessage, ErrorTextStyle);

            // The close button sits 150 pixels in from the right edge. It only clears the display
            // flag and leaves ErrorMessage as it is.
            Rect rect = new Rect(Screen.width - 150, 20, 100, 70);
            if (GUI.Button(rect, "Close Log"))
            {
                DisplayErrorMessage = false;
            }
        }

		if (IsPlayingBattleScene && IsFightingOnBattle)
		{
			// The countdown is handled while the time is above -1. After that, the last branch
			// hides every start label on each call.
			if (CountdownTime > -1f)
			{
				
				// Rounds the remaining time up to whole seconds for display. For example, 2.4
				// gives 3, 0.3 gives 1, and anything from -1 to 0 gives 0.
				int num = (int)(CountdownTime + 1f);

				// PrevCount keeps the label update and sound to once per change of the displayed
				// number, instead of once per OnGUI call.
				if (PrevCount != num)
				{
					// A negative time with num 0 means the countdown has just finished. The number
					// is hidden and the start label is shown. In both branches of the game-mode
					// test below the same BattleStartLabel is turned on.
					if (CountdownTime < 0f)
					{
						if (BattleUI.CountdownLabelUI)
						{
							BattleUI.CountdownLabelUI.gameObject.SetActive(false);
						}
						if (!IsSingleGameMode || IsAlternativeNPCGamemode || IsBossNPCBattle)
						{
							if (BattleUI.BattleStartLabel)
							{
								BattleUI.BattleStartLabel.gameObject.SetActive(true);
							}
						}
						else if (BattleUI.BattleStartLabel)
						{
							BattleUI.BattleStartLabel.gameObject.SetActive(true);
						}
						if (SoundManager.Instance)
						{
							SoundManager.Instance.Play("CountDownEnd");
						}
					}
					else
					{
						if (BattleUI.CountdownLabelUI)
						{
							BattleUI.CountdownLabelUI.gameObject.SetActive(true);

							// Writes the whole-second number into the countdown label through the
							// string dictionary helper.
							StringDictionary.SetLabel(BattleUI.CountdownLabelUI, num);
						}
						if (SoundManager.Instance)
						{
							SoundManager.Instance.Play("CountDown");
						}
					}
					// Stored after both branches, so the finishing step with num 0 also runs only
					// once.
					PrevCount = num;
				}
			}
			else
			{
				// Once the time has reached -1 or less, the countdown, start and survival labels
				// are switched off on every call while the battle runs.
				if (BattleUI.CountdownLabelUI)
				{
					BattleUI.CountdownLabelUI.gameObject.SetActive(false);
				}
				if (BattleUI.BattleStartLabel)
				{
					BattleUI.BattleStartLabel.gameObject.SetActive(false);
				}
				if (BattleUI.SurvivalStartSpriteUI)
				{
					BattleUI.SurvivalStartSpriteUI.gameObject.SetActive(false);
				}
			}
		}

		// Draws a small form centred on the screen, with a GearCostRate title and then Defeat,
		// Protection and Matching rows. Each row has a low field, a high field to its right and a
		// caption on the left, and each row is 80 pixels below the one above.
		if( bShowGearCostTextField )
		{
			int width = 100;
			int height = 60;

			int PosX = UnityEngine.Screen.width / 2;
			int PosY = UnityEngine.Screen.height / 2;

			UnityEngine.Rect InputRect = new UnityEngine.Rect( PosX - width - 30 , PosY - 200, width, height );
			UnityEngine.Rect InputHighRect = new UnityEngine.Rect( PosX , PosY - 200, width, height );
			UnityEngine.Rect InputTextRect = new UnityEngine.Rect( PosX - width - 100 , PosY - 200 , width, height );
			
			GUI.Label( InputRect, "GearCostRate " );

			InputRect.y += height + 20;
			InputHighRect.y += height + 20;
			InputTextRect.y += height + 20;
			// The text fields return the edited strings, which must be assigned back so typing
			// persists between calls.
			strInputDefeatGearLow 		= GUI.TextField( InputRect , strInputDefeatGearLow );
			strInputDefeatGearHigh 		= GUI.TextField( InputHighRect , strInputDefeatGearHigh );
			GUI.Label( InputTextRect, "Defeat" );
			
			InputRect.y += height + 20;
			InputHighRect.y += height + 20;
			InputTextRect.y += height + 20;
			strInputProtectionGearLow = GUI.TextField( InputRect , strInputProtectionGearLow );
			strInputProtectionGearHigh = GUI.TextField( InputHighRect , strInputProtectionGearHigh );
			GUI.Label( InputTextRect, "Proection" );
			
			InputRect.y += height + 20;
			InputHighRect.y += height + 20;
			InputTextRect.y += height + 20;
			strInputMatchingGearLow 	= GUI.TextField( InputRect , strInputMatchingGearLow );
			strInputMatchingGearHigh 	= GUI.TextField( InputHighRect , strInputMatchingGearHigh );
			GUI.Label( InputTextRect, "Matching" );

			InputRect.y += height + 20;

			// GUI.Button comes first so the Apply button is drawn on every call. If the string
			// checks came first, && would skip drawing the button whenever any field was empty. A
			// click does nothing unless all six fields are non-null and non-empty.
			if(GUI.Button( InputRect, "Apply" ) 
			   && strInputMatchingGearLow != null && !strInputMatchingGearLow.Equals(string.Empty)
			   && strInputMatchingGearHigh != null && !strInputMatchingGearHigh.Equals(string.Empty)
			   && strInputDefeatGearLow != null && !strInputDefeatGearLow.Equals(string.Empty)
			   && strInputDefeatGearHigh != null && !strInputDefeatGearHigh.Equals(string.Empty)
			   && strInputProtectionGearLow != null && !strInputProtectionGearLow.Equals(string.Empty)
			   && strInputProtectionGearHigh != null && !strInputProtectionGearHigh.Equals(string.Empty)
			   )
			{
				// The values are parsed in order straight into the gear cost fields. If one fails,
				// the earlier fields keep their new values, the failing one is set to 0 by
				// TryParse, and the later ones are not touched.
				if( int.TryParse(strInputMatchingGearLow, out MatchingGearCostLow_ ) &&
				   int.TryParse(strInputMatchingGearHigh, out MatchingGearCostHigh_ ) &&
				   int.TryParse(strInputDefeatGearLow, out DefeatGearCostLow_ ) &&
				   int.TryParse(strInputDefeatGearHigh, out DefeatGearCostHigh_ ) &&
				   int.TryParse(strInputProtectionGearLow, out ProtectionGearCostLow_ ) &&
				   int.TryParse(strInputProtectionGearHigh, out ProtectionGearCostHigh_ ) )
				{
					// Both the success lines and the failure line are added to the gear cost log
					// only when a gear cost selection other than GC_NONE is active.
					if(SelectGearCost != (int)EGearCost.GC_NONE)
					{
						GearCostMessage_ += "Succes : Apply DefeatGearCostLow_ : " + DefeatGearCostLow_ + "\n";
						GearCostMessage_ += "Succes : Apply DefeatGearCostHigh_ : " + DefeatGearCostHigh_ + "\n";

						GearCostMessage_ += "Succes : Apply MatchnigGearCostLow_ : " + MatchingGearCostLow_ + "\n";
						GearCostMessage_ += "Succes : Apply MatchnigGearCostHigh : " + MatchingGearCostHigh_ + "\n";

						GearCostMessage_ += "Succes : Apply ProtectionGearCostLow_ : " + ProtectionGearCostLow_ + "\n";
						GearCostMessage_ += "Succes : Apply ProtectionGearCostHigh_ : " + ProtectionGearCostHigh_ + "\n";
					}
				}
				else
				{
					if(SelectGearCost != (int)EGearCost.GC_NONE)
					{
						GearCostMessage_ += "Fail : Apply GearCostRate \n";
					}
				}
			}
			
		}
		
		// The gear cost log uses the same trim and shadowed drawing as the game log, but appears
		// only while a gear cost selection other than GC_NONE is active.
		if(SelectGearCost != (int)EGearCost.GC_NONE)
		{
			List<int> indexarray = new List<int>();
			for(int i = GearCostMessage.IndexOf('\n', 0); i != -1; i = GearCostMessage.IndexOf('\n', i+1))
			{
				indexarray.Add(i);
			}
			
			
			if (indexarray.Count > LogNewLineLimit)
			{
				int index = indexarray[indexarray.Count - LogNewLineLimit];
				// Trims the gear cost text to the same line limit as the other logs and writes the
				// result back into GearCostMessage_.
				GearCostMessage_ = "\n[GearCostMessage Message]\n" + GearCostMessage.Remove(0,index + 1);
			}
			
			GUI.Label( new Rect( 12, 25, Screen.width - 8, Screen.height - 10 ), GearCostMessage, ShadowTextStyle);
			GUI.Label( new Rect( 10, 25, Screen.width - 10, Screen.height - 10 ), GearCostMessage, TextStyle);
		}
	}
}

/*
 * Keeps a static stack of open screens so the device back button closes the most recent one.
 * Screens push an id and their object through Register or RegisterAt. OnHide or OnHideId drop a
 * step when its screen closes by other means. OnBackButton pops the top step, and Back calls the
 * close method that matches its id. Freeze stops registering, hiding and closing, and turns the
 * back button into a battle pause toggle; FreezeCount keeps OnBackButton from popping the bottom
 * steps, and Clear lifts both locks and empties the stack.
 */
using System;
using System.Collections.Generic;

public class BackButtonManager
{
	/// <summary>
	/// A single flag, not a counter: one Thaw undoes any number of Freeze calls.
	/// </summary>
	private static bool ms_isFreeze = false;

	/// <summary>
	/// Number of bottom steps the back button may not pop; also the default insertion index of the
	/// two-argument RegisterAt. It is set outright, not added to.
	/// </summary>
	private static int ms_freezeCount = 0;

	/// <summary>
	/// Ordered bottom to top; the last element is the screen the next back press closes.
	/// </summary>
	private static List<Step> ms_steps = new List<Step>();

	/// <summary>
	/// Whether the last frozen back press paused the battle; each frozen press flips it, and Clear
	/// does not reset it.
	/// </summary>
	private static bool ms_pauseInBattleButton = false;

	public static void Freeze()
	{
		LogManager.ShowLog("!! BackButton Freeze !!");
		ms_isFreeze = true;
	}

	public static void Thaw()
	{
		LogManager.ShowLog("!! BackButton Thaw !!");
		ms_isFreeze = false;
	}

	public static void FreezeCount(int freezeCount)
	{
		LogManager.ShowLog("!! BackButton FreezeCount !! : " + freezeCount.ToString());
		ms_freezeCount = freezeCount;
	}

	public static void ThawCount()
	{
		LogManager.ShowLog("!! BackButton ThawCount !!");
		ms_freezeCount = 0;
	}

	public static void Register(int id, object obj)
	{
		if (!ms_isFreeze)
		{
			ms_steps.Add(new Step(id, obj));
			LogManager.ShowLog("************ Register : " + id.ToString() + "  Freeze:" + ms_freezeCount.ToString() + "  Count:" + ms_steps.Count.ToString());
		}
	}

	/// <summary>
	/// Inserts at index at by rebuilding the list, which shifts that step and the ones above it up
	/// by one. Example: steps [A, B, C] with at 1 give [A, new, B, C]; an at of 3 or more simply
	/// appends. A negative at matches no index, so the list is rebuilt without the new step.
	/// </summary>
	public static void RegisterAt(int id, object obj, int at)
	{
		if (ms_isFreeze)
		{
			return;
		}
		if (ms_steps.Count <= at)
		{
			ms_steps.Add(new Step(id, obj));
		}
		else
		{
			List<Step> list = new List<Step>();
			for (int i = 0; i < ms_steps.Count; i++)
			{
				if (i == at)
				{
					list.Add(new Step(id, obj));
				}
				list.Add(ms_steps[i]);
			}
			ms_steps = list;
		}
		LogManager.ShowLog("************ RegisterAt : " + id.ToString() + "  Freeze:" + ms_freezeCount.ToString() + "  Count:" + ms_steps.Count.ToString());
	}

	// Without a place: just above the steps frozen by FreezeCount.
	public static void RegisterAt(int id, object obj)
	{
		RegisterAt(id, obj, ms_freezeCount);
	}

	/// <summary>
	/// Also lifts the freeze flag and the freeze count, so the next screen can register right away.
	/// </summary>
	public static void Clear()
	{
		LogManager.ShowLog("@@@@@@@@@@@@ Clear : " + ms_steps.Count.ToString());
		Thaw();
		ThawCount();
		ms_steps.Clear();
	}

	/// <summary>
	/// Returns true when the press was handled here, and false only when the stack is empty and not
	/// frozen, which leaves the press to the caller.
	/// </summary>
	public static bool OnBackButton()
	{
		if (ms_isFreeze)
		{
			// The bool cast uses Unity's object test, so a destroyed BattleUI counts as missing;
			// the press is still reported as handled.
			if ((bool)GameManager.Instance.BattleUI)
			{
				ms_pauseInBattleButton = !ms_pauseInBattleButton;
				if (ms_pauseInBattleButton)
				{
					GameManager.Instance.BattleUI.PauseInBattle();
				}
				else
				{
					GameManager.Instance.BattleUI.PauseInBattleOff();
				}
			}
			return true;
		}
		if (0 >= ms_steps.Count)
		{
			return false;
		}
		// Example: with freezeCount 2, a stack of 2 swallows the press, while a stack of 3 pops
		// only its top step.
		if (ms_freezeCount >= ms_steps.Count)
		{
			return true;
		}
		int index = ms_steps.Count - 1;
		Step step = ms_steps[index];
		// The step leaves the stack before Back runs, so any Register or OnHide made while closing
		// acts on the stack without it.
		ms_steps.RemoveAt(index);
		Back(step);
		return true;
	}

	/// <summary>
	/// For screens that closed on their own: pops the top step without calling any close method,
	/// and ignores the freeze count.
	/// </summary>
	public static void OnHide()
	{
		if (!ms_isFreeze && 0 < ms_steps.Count)
		{
			int index = ms_steps.Count - 1;
			Step step = ms_steps[index];
			ms_steps.RemoveAt(index);
			LogManager.ShowLog("$$$$$$$$$$$$ Hide : " + step.m_id.ToString());
		}
	}

	/// <summary>
	/// Searches from the bottom and removes only the first step with this id, so with duplicate ids
	/// the lower one goes; an id not on the stack changes nothing.
	/// </summary>
	public static void OnHideId(int id)
	{
		if (!ms_isFreeze && 0 < ms_steps.Count)
		{
			Step step = null;
			for (int i = 0; i < ms_steps.Count; i++)
			{
				if (id == ms_steps[i].m_id)
				{
					step = ms_steps[i];
					ms_steps.RemoveAt(i);
					LogManager.ShowLog("$$$$$$$$$$$$ HideId : " + step.m_id.ToString());
					break;
				}
			}
		}
	}

	/// <summary>
	/// Casts the stored object to the type each id expects and calls its close method. A null or
	/// differently typed object, or an id with no case, does nothing, though the step has already
	/// left the stack.
	/// </summary>
	private static void Back(Step step)
	{
		LogManager.ShowLog("============ Back : " + step.m_id.ToString() + "  Count:" + ms_steps.Count.ToString());
		switch (step.m_id)
		{
		case 1:
		{
			PilotCardPopupUI pilotCardPopupUI = step.m_obj as PilotCardPopupUI;
			if (null != pilotCardPopupUI)
			{
				pilotCardPopupUI.Close();
			}
			break;
		}
		case 2:
		{
			EventNoticeUI eventNoticeUI = step.m_obj as EventNoticeUI;
			if (null != eventNoticeUI)
			{
				eventNoticeUI.Close();
			}
			break;
		}
		case 3:
		{
			OfferPackagePopup offerPackagePopup = step.m_obj as OfferPackagePopup;
			if (null != offerPackagePopup)
			{
				offerPackagePopup.Close();
			}
			break;
		}
		case 4:
		{
			PurchasePlayerLevelInfoPopup purchasePlayerLevelInfoPopup = step.m_obj as PurchasePlayerLevelInfoPopup;
			if (null != purchasePlayerLevelInfoPopup)
			{
				purchasePlayerLevelInfoPopup.Close();
			}
			break;
		}
		case 5:
		{
			PurchasePopupUI purchasePopupUI = step.m_obj as PurchasePopupUI;
			if (null != purchasePopupUI)
			{
				purchasePopupUI.Close();
			}
			break;
		}
		case 6:
		{
			PopupUI popupUI = step.m_obj as PopupUI;
			if (null != popupUI)
			{
				popupUI.Close();
			}
			break;
		}
		case 7:
		{
			SettingUI settingUI = step.m_obj as SettingUI;
			if (null != settingUI)
			{
				settingUI.Close();
			}
			break;
		}
		case 8:
		{
			SettingUI settingUI = step.m_obj as SettingUI;
			if (null != settingUI)
			{
				settingUI.CloseBBLanguage();
			}
			break;
		}
		case 9:
		{
			MissionStageUI missionStageUI = step.m_obj as MissionStageUI;
			if (null != missionStageUI)
			{
				missionStageUI.CloseMission();
			}
			break;
		}
		case 10:
		{
			MissionStageUI missionStageUI = step.m_obj as MissionStageUI;
			if (null != missionStageUI)
			{
				missionStageUI.CloseHidden();
			}
			break;
		}
		case 11:
		{
			GameModeMenuUI gameModeMenuUI = step.m_obj as GameModeMenuUI;
			if (null != gameModeMenuUI)
			{
				gameModeMenuUI.Close();
			}
			break;
		}
		case 12:
		{
			GameModeHelpPopupUI gameModeHelpPopupUI = step.m_obj as GameModeHelpPopupUI;
			if (null != gameModeHelpPopupUI)
			{
				gameModeHelpPopupUI.Close();
			}
			break;
		}
		case 13:
		{
			LeagueRewardUI leagueRewardUI = step.m_obj as LeagueRewardUI;
			if (null != leagueRewardUI)
			{
				leagueRewardUI.Close();
			}
			break;
		}
		case 14:
		{
			LeagueRankUI leagueRankUI = step.m_obj as LeagueRankUI;
			if (null != leagueRankUI)
			{
				leagueRankUI.Close();
			}
			break;
		}
		case 15:
		{
			LeaguePopupUI leaguePopupUI = step.m_obj as LeaguePopupUI;
			if (null != leaguePopupUI)
			{
				leaguePopupUI.Close();
			}
			break;
		}
		case 16:
		{
			FighterEquipmentUI fighterEquipmentUI = step.m_obj as FighterEquipmentUI;
			if (null != fighterEquipmentUI)
			{
				fighterEquipmentUI.Close();
			}
			break;
		}
		case 17:
		{
			MatchingUI matchingUI = step.m_obj as MatchingUI;
			if (null != matchingUI)
			{
				matchingUI.RetreatButton();
			}
			break;
		}
		case 18:
		{
			MatchingUI matchingUI = step.m_obj as MatchingUI;
			if (null != matchingUI)
			{
				matchingUI.CloseEquip();
			}
			break;
		}
		case 19:
			// Ignores the stored object and goes back through the game's main menu instead.
			if (null != GameManager.Instance.MainUI.MenuUI)
			{
				GameManager.Instance.MainUI.MenuUI.CallPushMain();
			}
			break;
		case 20:
		{
			RebirthPopup rebirthPopup = step.m_obj as RebirthPopup;
			if (null != rebirthPopup)
			{
				rebirthPopup.Close();
			}
			break;
		}
		case 21:
		{
			BossPopupUI bossPopupUI = step.m_obj as BossPopupUI;
			if (null != bossPopupUI)
			{
				bossPopupUI.Close();
			}
			break;
		}
		case 22:
		{
			InvitationUI invitationUI = step.m_obj as InvitationUI;
			if (null != invitationUI)
			{
				invitationUI.Close();
			}
			break;
		}
		case 23:
		{
			MailUI mailUI = step.m_obj as MailUI;
			if (null != mailUI)
			{
				mailUI.Close();
			}
			break;
		}
		case 24:
		{
			RandomBoxBuyPopup randomBoxBuyPopup = step.m_obj as RandomBoxBuyPopup;
			if (null != randomBoxBuyPopup)
			{
				randomBoxBuyPopup.Close();
			}
			break;
		}
		case 25:
		{
			MainUI mainUI = step.m_obj as MainUI;
			// Expects the main UI object and closes the matching screen it holds.
			if (null != mainUI && null != mainUI.MatchingUI)
			{
				mainUI.MatchingUI.CloseSingle();
			}
			break;
		}
		case 28:
		{
			NoticeUI noticeUI = step.m_obj as NoticeUI;
			if (null != noticeUI)
			{
				noticeUI.Close();
			}
			break;
		}
		case 29:
		{
			LobbyUI lobbyUI = step.m_obj as LobbyUI;
			if (null != lobbyUI)
			{
				lobbyUI.CloseSocialPanelButton();
			}
			break;
		}
		case 27:
		{
			SettingUI settingUI = step.m_obj as SettingUI;
			if (null != settingUI)
			{
				settingUI.HidePlatformObject_AOS();
			}
			break;
		}
		}
	}

	// Ids of the screens that register by name; each is the case of Back that closes it.
	public static class Match { public const int Boss = 21; }
	public static class TYPE { public const int RandomBoxBuyPopup = 24; }
	public static class WindowType { public const int MissionStageUI = 9; public const int MissionStagePopup = 10; }

	/// <summary>
	/// An id paired with the screen object that Back needs to close it.
	/// </summary>
	private class Step
	{
		public int m_id;

		public object m_obj;

		public Step(int id, object obj)
		{
			m_id = id;
			m_obj = obj;
		}
	}
}

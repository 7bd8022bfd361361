/*
 * Runs the game mode list screen and acts as the delegate for every list item. Show hands itself
 * to each item before resetting it, and the items call back OnReset, OnPushHelpButton,
 * OnPushBattleButton and the other handlers here. OnReset opens the two league rows only when
 * GameManager's playable flags allow it, after Show has asked ServerManager.IsPlayable for them.
 * Starting a battle checks fuel first, then releases back-button step 11, hides the screen and
 * routes by mode to a GameManager start call or the mission stage screen.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// List of the multiplayer game modes (consecutive victories, regular league, top gun league,
/// mission, boss). Each GameModeListItem reports its buttons here.
/// </summary>
public class GameModeUI : GameModeDelegate
{
	public bool GameObjectActivity = false;

	public List<GameModeListItem> GameModeList = new List<GameModeListItem>();
	public GameModeHelpPopupUI HelpPopupUI;
	public GameModeMenuUI GameModeMenuUI;

	public void Show()
	{
		GameObjectActivity = true;
		gameObject.SetActive(true);

		// The servers' answer says which leagues the player may play (IsRegularPlayable,
		// IsTopgunPlayable), which the items' reset reads.
		ServerManager.Instance.IsPlayable();

		foreach (GameModeListItem item in GameModeList)
		{
			if (item)
			{
				// Delegate is set before Reset, so any callback the reset makes reaches this
				// screen.
				item.Delegate = this;
				item.Reset();
			}
		}

		if (GameModeMenuUI)
		{
			GameModeMenuUI.Show();
		}
	}

	public void Hide()
	{
		if (HelpPopupUI && HelpPopupUI.GameObjectActivity)
		{
			HelpPopupUI.Close();
		}
		GameObjectActivity = false;
		gameObject.SetActive(false);
	}

	void PushCloseButton()
	{
		BackButtonManager.OnHideId(11);
		Hide();
	}

	public override void OnReset(GameModeListItem item)
	{
		// Modes other than the two leagues stay open, so the mission and boss rows, for example,
		// always get true.
		bool bOpen = true;
		switch (item.Mode)
		{
		case GameMode.GameMode_RegularLeagueBattle:
			bOpen = GameManager.Instance.IsRegularPlayable;
			break;
		case GameMode.GameMode_TopgunLeagueBattle:
			bOpen = GameManager.Instance.IsTopgunPlayable;
			break;
		}
		item.SetOpen(bOpen);
	}

	public override void OnPushHelpButton(GameModeListItem item)
	{
		if (HelpPopupUI)
		{
			HelpPopupUI.Show(item.TitleText, item.HelpText);
		}
	}

	public override void OnNoticeJoinRegion(GameModeListItem item)
	{
		GameManager.Instance.MainUI.StartToastUI(item.HelpText);
	}

	/// <summary>
	/// A battle needs one fuel; without it the fuel purchase popup is offered.
	/// </summary>
	public override void OnPushBattleButton(GameModeListItem item)
	{
		// Mission and boss stages skip the fuel check, while the other modes need Life above 0. At
		// 0 or below, the popup is shown and the method returns with the screen still open.
		if (item.Mode != GameMode.GameMode_MissionStage && item.Mode != GameMode.GameMode_BossStage && PlayerInfomation.Instance.Life <= 0)
		{
			GameManager.Instance.MainUI.StartSmallopupUI("LowFuel", StringDictionary.GetString("연료가부족합니다"), true);
			return;
		}

		BackButtonManager.OnHideId(11);
		Hide();

		switch (item.Mode)
		{
		case GameMode.GameMode_ConsecutiveVictoriesBattle:
			GameManager.Instance.StartRandomBattle();
			break;
		case GameMode.GameMode_RegularLeagueBattle:
			GameManager.Instance.StartRegularLeague();
			break;
		case GameMode.GameMode_TopgunLeagueBattle:
			GameManager.Instance.StartTopGunLeague();
			break;
		case GameMode.GameMode_MissionStage:
		case GameMode.GameMode_BossStage:
			GameManager.Instance.MainUI.StartMissionStageUI();
			break;
		}
	}

	public override void OnPushRankingButton(GameModeListItem item)
	{
		// Only the regular league has its own ranking call. Top gun requests the pre-league list
		// with the arguments 1 and 100, and every other mode falls back to the global list with
		// the same arguments.
		switch (item.Mode)
		{
		case GameMode.GameMode_RegularLeagueBattle:
			ServerManager.Instance.SetRegularLeagueRankList();
			break;
		case GameMode.GameMode_TopgunLeagueBattle:
			ServerManager.Instance.SetPreLeagueRankList(1, 100);
			break;
		default:
			ServerManager.Instance.SetGlobalRankList(1, 100);
			break;
		}
	}

	public override void OnPushConsecutiveVictoriesRevivedButton(GameModeListItem item)
	{
		GameManager.Instance.MainUI.StartSmallopupUI("CheckRebirth", StringDictionary.GetString("연승부활"), true);
	}
}

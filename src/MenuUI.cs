using UnityEngine;

/// <summary>
/// The lobby's menu bar: the player's gold, medals, fuel and level, the home button and the
/// multiplayer button that opens the game modes.
/// </summary>
public class MenuUI : MonoBehaviour
{
	public GameModeUI GameModeUI;

	public UILabel GoldLabel;
	public UILabel MedalLabel;
	public UILabel FuelLabel;
	public UILabel LevelLabel;
	public UILabel NickNameLabel;
	public GameObject HomeButtonObject;

	string m_strCurrentUI = string.Empty;

	/// <summary>
	/// Shown over the screen strCurrentUI; the home button shows everywhere but in the lobby.
	/// </summary>
	public void Show(string strCurrentUI)
	{
		m_strCurrentUI = strCurrentUI;
		gameObject.SetActive(true);
		if (HomeButtonObject)
		{
			HomeButtonObject.SetActive(strCurrentUI != "LobbyUI");
		}
		if (GameModeUI && GameModeUI.GameObjectActivity && strCurrentUI != "LobbyUI")
		{
			GameModeUI.Hide();
		}
		OnShow();
	}

	// The figures follow the player's record, whichever reply changed it.
	void Update()
	{
		OnShow();
	}

	/// <summary>
	/// Refreshes the player's figures.
	/// </summary>
	public void OnShow()
	{
		PlayerInfomation info = PlayerInfomation.Instance;
		if (GoldLabel)
		{
			GoldLabel.text = WWUtil.GetGold(info.Money);
		}
		if (MedalLabel)
		{
			MedalLabel.text = string.Format("{0:n0}", info.Medal);
		}
		if (FuelLabel)
		{
			FuelLabel.text = info.Life.ToString();
		}
		if (LevelLabel)
		{
			LevelLabel.text = info.Level.ToString();
		}
		if (NickNameLabel)
		{
			NickNameLabel.text = info.Nickname;
		}
	}

	/// <summary>
	/// The home button, also the back button's step 19: back to the lobby; from a matching screen
	/// as its own retreat leaves it.
	/// </summary>
	public void CallPushMain()
	{
		if (GameModeUI && GameModeUI.GameObjectActivity)
		{
			GameModeUI.Hide();
		}
		if (m_strCurrentUI == "MatchingUI")
		{
			GameManager.Instance.MainUI.MatchingUI.RetreatButton();
		}
		else if (m_strCurrentUI != "LobbyUI")
		{
			GameManager.Instance.MainUI.StartLobbyUI();
		}
	}

	void PushMainButton()
	{
		CallPushMain();
	}

	void PushMultiplayerButton()
	{
		Tut_MultiplayerButton();
	}

	/// <summary>
	/// Opens the game modes (the tutorial presses it too).
	/// </summary>
	public void Tut_MultiplayerButton()
	{
		if (GameModeUI)
		{
			GameModeUI.Show();
		}
	}

	void PushMissionButton()
	{
		GameManager.Instance.MainUI.StartMissionStageUI();
	}

	void PushShopButton()
	{
		GameManager.Instance.MainUI.StartShopUI();
	}

	void PushHangarButton()
	{
		GameManager.Instance.MainUI.StartFighterHangarUI(true);
	}

	void PushGoldButton()
	{
		GameManager.Instance.MainUI.PurchaseUI.StartGoldPurchasePopupUI();
	}

	void PushMedalButton()
	{
		GameManager.Instance.MainUI.PurchaseUI.StartMedalPurchasePopupUI();
	}

	void PushFuelButton()
	{
		GameManager.Instance.MainUI.PurchaseUI.StartFuelPurchasePopupUI();
	}
}

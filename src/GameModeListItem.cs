using UnityEngine;

/// <summary>
/// One game mode of GameModeUI: its title, an open or closed state, and the battle, help and
/// ranking buttons, reported to Delegate.
/// </summary>
public class GameModeListItem : MonoBehaviour
{
	public GameMode Mode = GameMode.GameMode_None;
	public GameModeDelegate Delegate;

	public UILabel TitleLabel;
	public UIButton BattleButton;
	public GameObject LockObject;

	// String keys of the title and the help text.
	public string TitleKey = string.Empty;
	public string HelpKey = string.Empty;

	public string TitleText
	{
		get { return StringDictionary.GetString(TitleKey); }
	}

	public string HelpText
	{
		get { return StringDictionary.GetString(HelpKey); }
	}

	void OnEnable()
	{
		if (Delegate)
		{
			Delegate.OnRegister(this);
		}
	}

	void OnDisable()
	{
		if (Delegate)
		{
			Delegate.OnUnregister(this);
		}
	}

	public void Reset()
	{
		if (TitleLabel)
		{
			TitleLabel.text = TitleText;
		}
		if (Delegate)
		{
			Delegate.OnReset(this);
		}
	}

	public void SetOpen(bool bOpen)
	{
		if (BattleButton)
		{
			BattleButton.isEnabled = bOpen;
		}
		if (LockObject)
		{
			LockObject.SetActive(!bOpen);
		}
	}

	void PushBattleButton()
	{
		if (Delegate)
		{
			if (BattleButton == null || BattleButton.isEnabled)
			{
				Delegate.OnPushBattleButton(this);
			}
			else
			{
				Delegate.OnNoticeJoinRegion(this);
			}
		}
	}

	void PushHelpButton()
	{
		if (Delegate)
		{
			Delegate.OnPushHelpButton(this);
		}
	}

	void PushRankingButton()
	{
		if (Delegate)
		{
			Delegate.OnPushRankingButton(this);
		}
	}

	void PushRevivedButton()
	{
		if (Delegate)
		{
			Delegate.OnPushConsecutiveVictoriesRevivedButton(this);
		}
	}
}

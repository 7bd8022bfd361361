using UnityEngine;

/// <summary>
/// Lobby screen: the player's card, the friends' ranking panel, the mail badge and the offer
/// package banner.
/// </summary>
public class LobbyUI : MonoBehaviour
{
	public UserInfoDisply UserInfoDisplyUI;
	public LobbySocialUI LobbySocialUI;
	public OfferPackageDisplay OfferPackageDisplay;

	public GameObject MailNotifyObject;
	public UILabel MailNotifyLabel;

	public bool GameObjectActivity = false;

	void Start()
	{
		if (GameManager.Instance.MainUI)
		{
			UIAnchor[] anchors = gameObject.GetComponentsInChildren<UIAnchor>();
			foreach (UIAnchor anchor in anchors)
			{
				anchor.uiCamera = GameManager.Instance.MainUI.OrthoCamera;
			}
		}
	}

	/// <summary>
	/// Opening the lobby asks the servers for the mail count, the ranking and the offer package.
	/// </summary>
	public void Show()
	{
		GameObjectActivity = true;
		gameObject.SetActive(true);

		if (UserInfoDisplyUI)
		{
			UserInfoDisplyUI.Hide();
		}

		ServerManager.Instance.GetMsgCount();
		if (LobbySocialUI)
		{
			LobbySocialUI.Show();
		}
		ShowOfferPackage();
		OfferPackageUtil.RequestOfferPackageFromUtil();
	}

	public void Hide()
	{
		GameObjectActivity = false;
		if (LobbySocialUI)
		{
			LobbySocialUI.Hide();
		}
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Number of unread mails on the mail button; none hides the badge.
	/// </summary>
	public void SetMailNotify(int nCount)
	{
		if (MailNotifyObject)
		{
			MailNotifyObject.SetActive(nCount > 0);
		}
		if (MailNotifyLabel)
		{
			MailNotifyLabel.text = nCount.ToString();
		}
	}

	/// <summary>
	/// Shows the banner of the offer package in OfferPackageUtil's cache, or hides it when there is
	/// none to show.
	/// </summary>
	public void ShowOfferPackage()
	{
		if (OfferPackageDisplay == null)
		{
			return;
		}
		if (OfferPackageUtil.OfferPackageInfoCache != null && OfferPackageUtil.OfferPackageInfoCache.nCanDisplay != 0)
		{
			OfferPackageDisplay.Show();
		}
		else
		{
			OfferPackageDisplay.Hide();
		}
	}

	/// <summary>
	/// The back button closes the opened social panel.
	/// </summary>
	public void CloseSocialPanelButton()
	{
		if (LobbySocialUI)
		{
			LobbySocialUI.ClosePanel();
		}
	}

	void PushMailButton()
	{
		GameManager.Instance.MainUI.StartMailUI();
	}

	void PushShopButton()
	{
		GameManager.Instance.MainUI.StartShopUI();
	}

	void PushHangarButton()
	{
		GameManager.Instance.MainUI.StartFighterHangarUI(true);
	}

	void PushTurretHangarButton()
	{
		GameManager.Instance.MainUI.StartTurretHangarUI();
	}

	void PushSettingButton()
	{
		GameManager.Instance.MainUI.StartSettingUI();
	}

	void PushFuelButton()
	{
		GameManager.Instance.MainUI.PurchaseUI.StartFuelPurchasePopupUI();
	}
}

using UnityEngine;

/// <summary>
/// Settings screen: sound, effects, vibration, showing my info to others, the language list
/// and the platform (Google Play) account panel.
/// </summary>
public class SettingUI : MonoBehaviour
{
	public UICheckbox BGMSoundCheckUI;
	public UICheckbox EffectSoundCheckUI;
	public UICheckbox VibrationCheckUI;
	public UICheckbox ShowMyInfoCheckUI;

	public GameObject LanguageObject;
	public GameObject PlatformObject_AOS;

	public UILabel NickNameLabel;
	public UILabel VersionLabel;

	public bool GameObjectActivity = false;

	// Set while Show copies the settings into the checkboxes, so their change messages are ignored.
	bool bSetting = false;

	public void Show()
	{
		// Shown again (the language change refreshes it): its back button step is there already.
		bool bShown = GameObjectActivity && gameObject.activeSelf;
		GameObjectActivity = true;
		gameObject.SetActive(true);

		bSetting = true;
		if (BGMSoundCheckUI)
			BGMSoundCheckUI.isChecked = GameManager.Instance.EnableBGMSound;
		if (EffectSoundCheckUI)
			EffectSoundCheckUI.isChecked = GameManager.Instance.EnableEffectSound;
		if (VibrationCheckUI)
			VibrationCheckUI.isChecked = GameManager.Instance.IsEnableVibration;
		if (ShowMyInfoCheckUI)
			ShowMyInfoCheckUI.isChecked = GameManager.Instance.EnableShowMyInfo;
		bSetting = false;

		if (NickNameLabel)
			NickNameLabel.text = PlayerInfomation.Instance.Nickname;

		if (LanguageObject)
			LanguageObject.SetActive(false);
		if (PlatformObject_AOS)
			PlatformObject_AOS.SetActive(false);

		if (!bShown)
			BackButtonManager.Register(7, this);
	}

	public void Hide()
	{
		GameObjectActivity = false;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The back button's step 7: back to the lobby.
	/// </summary>
	public void Close()
	{
		GameManager.Instance.MainUI.StartLobbyUI();
	}

	void PushCloseButton()
	{
		BackButtonManager.OnHideId(7);
		Close();
	}

	void OnBGMSoundCheck(bool bChecked)
	{
		if (bSetting || bChecked == GameManager.Instance.EnableBGMSound) return;
		GameManager.Instance.EnableBGMSound = bChecked;
		GameManager.Instance.SaveSettings();
		// Music back on: the track last asked for plays again.
		if (bChecked) SoundManager.Instance.PlayCurrentBGM();
	}

	void OnEffectSoundCheck(bool bChecked)
	{
		if (bSetting) return;
		GameManager.Instance.EnableEffectSound = bChecked;
		GameManager.Instance.SaveSettings();
	}

	void OnVibrationCheck(bool bChecked)
	{
		if (bSetting) return;
		GameManager.Instance.IsEnableVibration = bChecked;
		GameManager.Instance.SaveSettings();
	}

	/// <summary>
	/// Asks first; the popup ("ShowMyInfo" / "HideMyInfo") sends the switch or puts the box back.
	/// </summary>
	void OnShowMyInfoCheck(bool bChecked)
	{
		// The popup's cancel puts the box back to the setting it restored: nothing to ask.
		if (bSetting || bChecked == GameManager.Instance.EnableShowMyInfo) return;
		GameManager.Instance.EnableShowMyInfo = bChecked;
		GameManager.Instance.SaveSettings();
		GameManager.Instance.MainUI.StartSmallopupUI(bChecked ? "ShowMyInfo" : "HideMyInfo", StringDictionary.GetString(bChecked ? "내정보를공개하시겠습니까" : "내정보를비공개하시겠습니까"), true);
	}

	void PushLanguageButton()
	{
		if (LanguageObject)
			LanguageObject.SetActive(true);
		BackButtonManager.Register(8, this);
	}

	/// <summary>
	/// The back button's step 8: closes the language list.
	/// </summary>
	public void CloseBBLanguage()
	{
		if (LanguageObject)
			LanguageObject.SetActive(false);
	}

	/// <summary>
	/// A language button sends its name, the language code. The code is kept in the language file
	/// that the next start reads (AssetBundleManager.SetLanguage); the server's reply brings that
	/// language's string table.
	/// </summary>
	void SelectLanguage(GameObject button)
	{
		BackButtonManager.OnHideId(8);
		CloseBBLanguage();

		AssetBundleManager.PrivetorInfo.Language = button.name;
		StringDictionary.LanguageCode = button.name;
		if (AssetBundleManager.Instance)
			AssetBundleManager.Instance.SaveLangauge();

		ServerManager.Instance.ChangeLanguage(button.name);
	}

	void PushPlatformButton()
	{
		if (PlatformObject_AOS)
			PlatformObject_AOS.SetActive(true);
		BackButtonManager.Register(27, this);
	}

	/// <summary>
	/// The back button's step 27: closes the platform account panel.
	/// </summary>
	public void HidePlatformObject_AOS()
	{
		if (PlatformObject_AOS)
			PlatformObject_AOS.SetActive(false);
	}

	/// <summary>
	/// Closed by the platform itself (signed out), so the back button step goes too.
	/// </summary>
	public void HidePlatformObject_AOS_Manual()
	{
		if (PlatformObject_AOS && PlatformObject_AOS.activeSelf)
		{
			BackButtonManager.OnHideId(27);
		}
		HidePlatformObject_AOS();
	}
}

// The settings job's views: the settings screen (SettingUI) with its checkboxes, the aim's
// inversion buttons, its language list and its platform panel; the small and big popups (PopupUI)
// with their OK and cancel buttons; the sounds that the code plays by name, in SoundManager's list.
using UnityEngine;

public static partial class Views
{
	// The languages of the servers' string tables: a button each, named by its code.
	static readonly string[] Languages = { "en", "ko" };
	static readonly string[] Music = { "LoginBGM", "IntoBgm", "LobbyBGM", "PvpBGM" };
	static readonly string[] Effects =
	{
		"Boost", "ChallengeClick", "CoolingWater", "CountDown", "CountDownEnd", "Dodge", "DodgeHowAbout",
		"FighterClassUp", "FighterUpgrade", "GameOver", "MissileHit", "MissileMissing", "NoBullet", "Repair",
		"SkinUpgradeComplete", "SkinUpgrading", "Success", "TakeOff", "TurretUpgrade", "Versus", "YouLose",
		"YouWin", "MissileReadyAlram", "MissileReadyVoice", "BirdMissileReadyAlram",
	};

	static partial void SceneSettings(SceneBuilder scene)
	{
		SettingUI setting = (SettingUI)scene.Get(typeof(SettingUI));
		Buttons(setting, "PushLanguageButton", "PushPlatformButton", "PushCloseButton");
		Receive(setting.BGMSoundCheckUI, setting, "OnBGMSoundCheck");
		Receive(setting.EffectSoundCheckUI, setting, "OnEffectSoundCheck");
		Receive(setting.VibrationCheckUI, setting, "OnVibrationCheck");
		Receive(setting.ShowMyInfoCheckUI, setting, "OnShowMyInfoCheck");
		// The aim's inversion, a button each way, sent to the game that keeps it for the battles.
		Buttons(setting, scene.Get(typeof(GameManager)).gameObject, "SetInvertLeftRight", "UnsetInvertLeftRight", "SetInvertUpDown", "UnsetInvertUpDown");
		foreach (string language in Languages)
			Button(setting.LanguageObject.transform, language, setting.gameObject, "SelectLanguage");
		GameObject social = scene.Get(typeof(SocialManager)).gameObject;
		Button(setting.PlatformObject_AOS.transform, "AchievementsButton", social, "ShowAchievements");
		Button(setting.PlatformObject_AOS.transform, "LeaderboardButton", social, "ShowLeaderboard");

		PopupParts((PopupUI)scene.Get(typeof(PopupUI)));

		SoundManager sound = (SoundManager)scene.Get(typeof(SoundManager));
		foreach (string name in Music)
			sound.SoundSettingList.Add(Sound(name, SoundType.BGM));
		foreach (string name in Effects)
			sound.SoundSettingList.Add(Sound(name, SoundType.Effect));
	}

	// A checkbox that the screen holds (a field's widget) sends function to owner as it changes.
	static void Receive(UICheckbox checkbox, Component owner, string function)
	{
		checkbox.eventReceiver = owner.gameObject;
		checkbox.functionName = function;
	}

	// A popup's frames, each holding its own text and buttons, and the buttons' taps (MainUI's
	// popup, and the battle screen's own).
	static void PopupParts(PopupUI popup)
	{
		Frame(popup.SmallSize, popup.SmallDesc, popup.SmallExtraDesc, popup.SmallOkButton, popup.SmallCancelButton);
		Frame(popup.BigSize, popup.BigDesc, popup.BigExtraDesc, popup.BigOkButton, popup.BigCancelButton);
		Frame(popup.CharPopup, popup.CharLabel);
		Tap(popup.SmallOkButton, popup.gameObject, "PushOkButton");
		Tap(popup.SmallCancelButton, popup.gameObject, "PushcancelButton");
		Tap(popup.BigOkButton, popup.gameObject, "PushOkButton");
		Tap(popup.BigCancelButton, popup.gameObject, "PushcancelButton");
		Tap(popup.CharPopup, popup.gameObject, "PushOkButton");
	}

	static void Frame(GameObject frame, params Component[] parts)
	{
		foreach (Component part in parts)
			part.transform.parent = frame.transform;
	}

	// A blank sound under its name.
	static SoundSetting Sound(string name, SoundType type)
	{
		SoundSetting setting = new SoundSetting();
		setting.SoundName = name;
		setting.SoundType = type;
		setting.SoundClip = new AudioClip { name = name };
		return setting;
	}
}

using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Sound and settings job: the lobby's music plays by name, the settings screen turns it off, and
// the setting is kept at the next start.
[Collection("Engine")]
public class SoundTests
{
	[Fact]
	public void MusicTurnedOffStaysOffAtTheNextStart()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.Register(world);
			world.Start();
			SoundSetting lobbyBGM = AddLobbyMusic(world);
			Assert.True(world.RunUntil(NextStart.InLobby), "no lobby");
			// The lobby's music, as the title screen starts it when it closes.
			SoundManager.Instance.Play("LobbyBGM");
			Assert.True(lobbyBGM.SoundSource.isPlaying, "the lobby's music does not play");

			// The settings screen's music box, unchecked.
			MainUI mainUI = GameManager.Instance.MainUI;
			mainUI.LobbyUI.gameObject.SendMessage("PushSettingButton");
			mainUI.SettingUI.gameObject.SendMessage("OnBGMSoundCheck", false);
			Assert.True(world.RunUntil(() => !lobbyBGM.SoundSource.isPlaying, 2), "the music goes on");

			world.Restart();
			lobbyBGM = AddLobbyMusic(world);
			Assert.True(world.RunUntil(NextStart.InLobby), "no lobby at the next start");
			Assert.False(GameManager.Instance.EnableBGMSound);
			SoundManager.Instance.Play("LobbyBGM");
			Assert.False(lobbyBGM.SoundSource.isPlaying);
			mainUI = GameManager.Instance.MainUI;
			mainUI.LobbyUI.gameObject.SendMessage("PushSettingButton");
			Assert.False(mainUI.SettingUI.BGMSoundCheckUI.isChecked);
		}
	}

	/// <summary>
	/// The lobby's music as the scene's SoundManager lists it, put in before its Start runs.
	/// </summary>
	static SoundSetting AddLobbyMusic(GameWorld world)
	{
		Assert.True(world.RunUntil(() => SoundManager.Instance != null), "no SoundManager");
		SoundSetting setting = new SoundSetting();
		setting.SoundName = "LobbyBGM";
		setting.SoundType = SoundType.BGM;
		setting.SoundClip = new AudioClip();
		setting.SoundClip.length = 60f;
		SoundManager.Instance.SoundSettingList.Add(setting);
		return setting;
	}
}

using UnityEngine;
using Xunit;

// Sound and settings job: the settings screen's music box stops the lobby's music, the setting is
// kept at the next start, and checking it again plays the music again; the show-my-info box asks
// first, and the popup's cancel puts the box back.
[Collection("Engine")]
public class SoundTests
{
	[Fact]
	public void MusicTurnedOffStaysOffAtTheNextStartAndPlaysWhenTurnedOn()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.Register(world);
			world.Start();
			Assert.True(world.RunUntil(NextStart.InLobby), "no lobby");
			AudioSource music = LobbyMusic();
			Assert.True(music.isPlaying, "the lobby's music does not play");

			Program.Handle("send LobbyUI/SettingButton OnClick");
			Program.Handle("send SettingUI/BGMSoundCheckUI OnClick");
			Assert.True(world.RunUntil(() => !music.isPlaying, 2), "the music goes on");

			world.Restart();
			Assert.True(world.RunUntil(NextStart.InLobby), "no lobby at the next start");
			music = LobbyMusic();
			Assert.False(music.isPlaying);
			Program.Handle("send LobbyUI/SettingButton OnClick");
			Assert.Contains("checkbox BGMSoundCheckUI [ ]", Views.Screen());
			Program.Handle("send SettingUI/BGMSoundCheckUI OnClick");
			Assert.True(world.RunUntil(() => music.isPlaying, 2), "the music does not play again");
			Assert.Contains("checkbox BGMSoundCheckUI [x]", Views.Screen());
		}
	}

	/// <summary>
	/// The lobby's music, asked for as the title screen asks for it when it closes (the title is
	/// not in the scene).
	/// </summary>
	static AudioSource LobbyMusic()
	{
		SoundManager.Instance.Play("LobbyBGM");
		return SoundManager.Instance.SoundSettingList.Find(sound => sound.SoundName == "LobbyBGM").SoundSource;
	}

	[Fact]
	public void HidingMyInfoAsksFirstAndTheCancelPutsTheBoxBack()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.Register(world);
			world.Start();
			Assert.True(world.RunUntil(NextStart.InLobby), "no lobby");
			Program.Handle("send LobbyUI/SettingButton OnClick");

			// Hidden, confirmed: the server is told.
			Program.Handle("send SettingUI/ShowMyInfoCheckUI OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("[MainUI/PopupUI] label SmallDesc: Hide your info from other players?"), 2), "no popup");
			Program.Handle("send SmallSize/SmallOkButton OnClick");
			Assert.True(world.RunUntil(() => ShopTests.Record(world).OtherValue("PPISwitch") == "0", 5), "the server was not told");
			Assert.DoesNotContain("SmallOkButton", Views.Screen());

			// Shown again, cancelled: the box and the setting go back to hidden.
			Program.Handle("send SettingUI/ShowMyInfoCheckUI OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("[MainUI/PopupUI] button SmallCancelButton"), 2), "no popup");
			Program.Handle("send SmallSize/SmallCancelButton OnClick");
			world.RunUntil(() => false, 1);
			Assert.Contains("checkbox ShowMyInfoCheckUI [ ]", Views.Screen());
			Assert.False(GameManager.Instance.EnableShowMyInfo);
			Assert.Equal("0", ShopTests.Record(world).OtherValue("PPISwitch"));
		}
	}
}

using Xunit;

// Strings and language job: the settings screen's language list switches the string table that
// StringDictionary reads, and the choice is kept at the next start, where the lobby's notice
// shows that language's text.
[Collection("Engine")]
public class StringsTests
{
	[Fact]
	public void ChosenLanguageGivesItsTextsAndIsKeptAtTheNextStart()
	{
		try
		{
			using (GameWorld world = new GameWorld())
			{
				ShopTests.Register(world);
				world.Start();
				Assert.True(world.RunUntil(() => NextStart.InLobby() && Views.Screen().Contains("label NoticeTitleLabel: Welcome")), "no lobby");
				Assert.Equal("Trainer", StringDictionary.GetString(100100));

				// The lobby's settings button, the language button, then the list's "ko" button.
				Program.Handle("send LobbyUI/SettingButton OnClick");
				Program.Handle("send SettingUI/LanguageButton OnClick");
				Assert.Contains("[MainUI/SettingUI] button ko", Views.Screen());
				Program.Handle("send LanguageObject/ko OnClick");
				Assert.True(world.RunUntil(() => StringDictionary.GetString(100100) == "트레이너"), "the Korean table did not arrive");
				Assert.DoesNotContain("button ko", Views.Screen());

				world.Restart();
				Assert.True(world.RunUntil(() => NextStart.InLobby() && Views.Screen().Contains("label NoticeTitleLabel: 환영합니다")), "no Korean lobby at the next start");
				Assert.Equal("ko", StringDictionary.LanguageCode);
				Assert.Equal("트레이너", StringDictionary.GetString(100100));
			}
		}
		finally
		{
			// The language is static: the next tests start in English.
			StringDictionary.LanguageCode = "en";
			AssetBundleManager.PrivetorInfo = new PrivetorInfoData();
		}
	}
}

/// <summary>The lobby.</summary>
public static class NextStart
{
	/// <summary>The lobby is the screen shown.</summary>
	public static bool InLobby()
	{
		return GameManager.Instance != null && GameManager.Instance.MainUI != null
			&& GameManager.Instance.MainUI.CurrentActiveUI == "LobbyUI";
	}
}

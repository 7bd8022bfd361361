using Xunit;

// Back key job: the device's back key (Escape) reaches BackButtonManager from GameManager's frame
// and closes the topmost step it holds, one a press: the popup over the settings screen, the
// settings screen, then the login's notice.
[Collection("Engine")]
public class BackKeyTests
{
	[Fact]
	public void BackKeyClosesTheTopmostStepOnly()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.Register(world);
			world.Start();
			Assert.True(world.RunUntil(() => NextStart.InLobby() && Views.Screen().Contains("[MainUI/NoticeUI] button ConfirmButton")), "no notice in the lobby");
			Program.Handle("send LobbyUI/SettingButton OnClick");
			Program.Handle("send SettingUI/ShowMyInfoCheckUI OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("[MainUI/PopupUI] button SmallOkButton"), 2), "no popup");

			Program.Handle("key Escape");
			Assert.True(world.RunUntil(() => !Views.Screen().Contains("SmallOkButton"), 2), "the back key did not close the popup");
			Assert.Contains("[MainUI/SettingUI] button CloseButton", Views.Screen());

			Program.Handle("key Escape");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("[MainUI/LobbyUI] button SettingButton"), 2), "the back key did not close the settings");
			Assert.Contains("[MainUI/NoticeUI] button ConfirmButton", Views.Screen());

			Program.Handle("key Escape");
			Assert.True(world.RunUntil(() => !Views.Screen().Contains("[MainUI/NoticeUI]"), 2), "the back key did not close the notice");
			Assert.Equal("LobbyUI", GameManager.Instance.MainUI.CurrentActiveUI);
		}
	}
}

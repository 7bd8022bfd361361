extern alias server;
using Xunit;

// Sign-in job: a new player's screens from the start, by their own buttons: the nickname (an empty
// one and one the slang list holds are refused), the terms of service and the choice of pilot,
// then the tutorial's first step in the lobby; the next start goes straight to the lobby.
[Collection("Engine")]
public class SignInFlowTests
{
	[Fact]
	public void NewPlayerNamesAgreesAndChoosesAPilotOnce()
	{
		using (GameWorld world = new GameWorld())
		{
			world.Start();
			Assert.True(world.RunUntil(() => Views.Screen().Contains("[MainUI/InputNicknameUI] button OkButton")), "no nickname screen");

			// An empty name: the screen's own check refuses it; a slang one: the server's answer.
			Program.Handle("send OkButton OnClick");
			Assert.Contains("label InfoLabel: Nicknames must be 2 to 12 characters long.", Views.Screen());
			Nickname(world, "badword");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("label InfoLabel: This nickname can't be used."), 5), "slang not refused");
			Nickname(world, "Goose");

			Assert.True(world.RunUntil(() => Views.Screen().Contains("[TermsOfService(Clone)] button AgreeButton"), 10), "no terms");
			Program.Handle("send AgreeButton OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("[ChoicePilotResources] button ChoicePilotConfirm"), 10), "no choice of pilot");
			Program.Handle("send ChoiceFeMalePilot OnClick");
			Program.Handle("send ChoicePilotConfirm OnClick");
			Assert.True(world.RunUntil(() => NextStart.InLobby() && Views.Screen().Contains("[MainUI/TutorialManager] button Tutorial1011"), 10), "no tutorial in the lobby");
			Assert.True(world.RunUntil(() => ShopTests.Record(world).EquipOf("Pilot") == 3000200, 10), "pilot not equipped");
			Assert.Equal("Goose", ShopTests.Record(world).Nickname);
			Assert.Equal("1", ShopTests.Record(world).OtherValue("TosRead"));

			// The next start: the lobby, at the tutorial's next step.
			world.Restart();
			Assert.True(world.RunUntil(() => NextStart.InLobby() && Views.Screen().Contains("button Tutorial1012")), "not in the lobby again");
			Assert.Null(GameManager.Instance.MainUI.InputNicknameUI);
			Assert.Equal("Goose", PlayerInfomation.Instance.Nickname);
		}
	}

	static void Nickname(GameWorld world, string name)
	{
		Program.Handle("send NicknameInput OnInput " + name);
		Program.Handle("send OkButton OnClick");
		Assert.True(world.RunUntil(() => UnityEngine.GameObject.Find("SmallOkButton") != null, 5), "no confirmation");
		Program.Handle("send SmallOkButton OnClick");
	}
}

extern alias server;
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Sign-in job: the round trips of a new player's screens, as each screen calls them: the nickname
// (InputNicknameUI, where the login waits), the terms of service (its agree button,
// ServerManager.Confirm_Tos) and the choice of pilot (ChoicePilot, which buys and equips the pilot
// through ServerManager.ChoosePilot); each reaches the servers stand-in and comes back into
// PlayerInfomation. The terms and pilot screens are prefabs that only the engine's scene files
// hold, so the login is not sent to them: the terms are not asked at sign-in (service flag "tos"
// 0) and the player starts with a pilot.
[Collection("Engine")]
public class SignInFlowTests
{
	[Fact]
	public void NicknameTermsAndPilotReachTheServerAndComeBack()
	{
		using (GameWorld world = new GameWorld())
		{
			List<KeyValuePair<string, string>> flags = world.Data.ServiceFlags;
			flags[flags.FindIndex(flag => flag.Key == "tos")] = new KeyValuePair<string, string>("tos", "0");
			server::GameServer.PlayerRecord record;
			lock (world.Players.Sync)
			{
				record = world.Players.Register(GameWorld.DeviceUid, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
				record.Nickname = string.Empty;
				record.SetOther("TosRead", 0);
			}
			world.Start();

			// The login waits on the nickname screen; its OK, confirmed, sends the name.
			Assert.True(world.RunUntil(() => GameManager.Instance != null && GameManager.Instance.MainUI.InputNicknameUI != null
				&& GameManager.Instance.MainUI.InputNicknameUI.GameObjectActivity), "no nickname screen");
			InputNicknameUI nicknameScreen = GameManager.Instance.MainUI.InputNicknameUI;
			nicknameScreen.NicknameInput.text = "Goose";
			nicknameScreen.TryToSetNickname();
			Assert.Equal("Goose", PlayerInfomation.Instance.Nickname);
			Assert.False(nicknameScreen.GameObjectActivity);
			lock (world.Players.Sync)
				Assert.Equal("Goose", record.Nickname);
			// The login goes on to the lobby, whose arrival requests go first: the game's web client
			// keeps only one request waiting while it is busy.
			Assert.True(world.RunUntil(NextStart.InLobby), "no lobby");
			world.RunUntil(() => false, 1);

			// The terms' agree button; the player info brings the consent back.
			Assert.Equal(0, PlayerInfomation.Instance.TosRead);
			ServerManager.Instance.Confirm_Tos();
			ServerManager.Instance.RefreshMyInfo();
			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.TosRead == 1, 10), "consent not back");

			// The pilot screen, as the login shows it: the female pilot, then confirm.
			ChoicePilot pilotScreen = new GameObject("ChoicePilotResources").AddComponent<ChoicePilot>();
			pilotScreen.MaleCheckMarkTexture = new GameObject("MaleCheckMark").AddComponent<UITexture>();
			pilotScreen.MaleCheckBackgroundTexture = new GameObject("MaleCheckBackground").AddComponent<UITexture>();
			pilotScreen.FeMaleCheckMarkTexture = new GameObject("FeMaleCheckMark").AddComponent<UITexture>();
			pilotScreen.FeMaleCheckBackgroundTexture = new GameObject("FeMaleCheckBackground").AddComponent<UITexture>();
			pilotScreen.Show();
			pilotScreen.ChoiceFeMalePilot();
			pilotScreen.ChoicePilotConfirm();

			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.Inven.ContainsKey(3000200), 10), "pilot not bought");
			Assert.True(world.RunUntil(() => { lock (world.Players.Sync) return record.EquipOf("Pilot") == 3000200; }, 10), "pilot not equipped");
			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.EquipPilot == 3000200, 10), "equipped pilot not back");
		}
	}
}

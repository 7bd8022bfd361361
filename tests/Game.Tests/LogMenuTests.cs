using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Developer log menu job: GameManager's menu button opens the log menu, whose buttons (its own,
// NetworkManager's) are drawn through GUI, and its "Game Log" button shows the game's messages.
[Collection("Engine")]
public class LogMenuTests
{
	[Fact]
	public void LogMenuDrawsItsButtonsAndTheGameMessages()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.Register(world);
			world.Start();
			Assert.True(world.RunUntil(() => NextStart.InLobby() && GUI.Drawn.Contains("Button: Show Menu")), "no menu button in the lobby");

			GUI.Press("Show Menu");
			Assert.True(world.RunUntil(() => GUI.Drawn.Contains("Button: Hide Menu"), 2), "the menu did not open");
			List<string> drawn = GUI.Drawn;
			Assert.Contains("Button: Game Log", drawn);
			Assert.Contains("Button: Network Log", drawn);
			Assert.Contains("Button: Error Log", drawn);

			GUI.Press("Game Log");
			Assert.True(world.RunUntil(() => GUI.Drawn.Exists(text => text.StartsWith("Label: \n[Game Message]") && text.Contains("GetInfo()")), 2),
				"the game's messages are not drawn");
		}
	}

	[Fact]
	public void MethodLogWritesTheCallerAndMessageToFuncLog()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.Register(world);
			world.Start();
			Assert.True(world.RunUntil(NextStart.InLobby), "no lobby");
			GameObject.Find("MethodLogManager").GetComponent<MethodLogManager>().AddLog("menu opened");

			string path = Application.persistentDataPath + "/FuncLog.txt";
			Assert.True(world.RunUntil(() => File.Exists(path) && File.ReadAllText(path).Contains("\tmenu opened\t"), 5), "no FuncLog line");
			Assert.StartsWith("MethodLogWritesTheCallerAndMessageToFuncLog\tLogMenuTests\tmenu opened\t", File.ReadAllText(path));
		}
	}
}

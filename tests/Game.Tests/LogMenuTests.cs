/*
 * Two xUnit tests start a game world, wait for the lobby, and check the developer log tools. One
 * presses menu buttons and reads the drawn screen. The other calls MethodLogManager.AddLog and
 * polls the FuncLog file under the persistent data path.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Developer log menu job: GameManager's menu button opens the log menu, whose buttons (its own and
// NetworkManager's) are drawn through GUI, and the logs they show (the game's, AssetBundleManager's
// and NetworkManager's) are on the screen.
[Collection("Engine")]
public class LogMenuTests
{
	[Fact]
	public void LogMenuDrawsItsButtonsAndTheLogsOnTheScreen()
	{
		using (GameWorld world = new GameWorld())
		{
			// The world is registered before Start in both tests, and the lobby is awaited before
			// anything is pressed or logged.
			ShopTests.Register(world);
			world.Start();
			Assert.True(world.RunUntil(() => NextStart.InLobby() && Views.Screen().Contains("[GUI] Button: Show Menu")), "no menu button in the lobby");

			Program.Handle("gui Show Menu");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("[GUI] Button: Hide Menu"), 2), "the menu did not open");
			string screen = Views.Screen();
			Assert.Contains("[GUI] Button: Game Log", screen);
			Assert.Contains("[GUI] Button: AssetBundle Log", screen);
			Assert.Contains("[GUI] Button: Network Log", screen);
			Assert.Contains("[GUI] Button: Error Log", screen);

			Program.Handle("gui Game Log");
			Program.Handle("gui AssetBundle Log");
			Program.Handle("gui Network Log");
			// Only the AssetBundle label is waited for. The game and network labels are then
			// checked on that same screen snapshot without a wait of their own.
			Assert.True(world.RunUntil(() => Views.Screen().Contains("[GUI] Label: \n[AssetBundle Message]\n"), 2), "the asset bundles' messages are not drawn");
			screen = Views.Screen();
			Assert.Contains("[GUI] Label: \n[Game Message]\n", screen);
			Assert.Contains("GetInfo()", screen);
			Assert.Contains("[Network Message]\nNetClient.Connect(", screen);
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
			// The file is polled, not read once, because the test accepts the line appearing any
			// time before the limit, not at the moment AddLog returns.
			Assert.True(world.RunUntil(() => File.Exists(path) && File.ReadAllText(path).Contains("\tmenu opened\t"), 5), "no FuncLog line");
			// The expected prefix is the calling test method's name, then its class, then the
			// message, all tab-separated, so renaming this test or class changes the text it must
			// match.
			Assert.StartsWith("MethodLogWritesTheCallerAndMessageToFuncLog\tLogMenuTests\tmenu opened\t", File.ReadAllText(path));
		}
	}
}

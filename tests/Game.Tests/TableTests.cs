extern alias server;
using System;
using System.IO;
using Xunit;

// Game data job: the servers stand-in with TableGzip on sends the tables gzip'd with their MD5 in
// the login info; ServerManager with its encryption switch on (ReadDataTableFromFileUsingEncrypt)
// downloads each, checks its MD5, gunzips and parses it into DataTable. The cipher stays off
// (AssetBundleManager's switch, the host's setting), so DecryptForTable passes the text through.
[Collection("Engine")]
public class TableTests
{
	/// <summary>The stand-in's tables as it sends them with the setting TableGzip=1.</summary>
	static void SendTablesGzipped(GameWorld world)
	{
		string source = Path.Combine(AppContext.BaseDirectory, "Data");
		string copy = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
		try
		{
			foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
			{
				string target = Path.Combine(copy, Path.GetRelativePath(source, file));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target);
			}
			string settings = Path.Combine(copy, "Server.txt");
			File.WriteAllText(settings, File.ReadAllText(settings).Replace("TableGzip=0", "TableGzip=1"));
			server::GameServer.GameData gzipped = server::GameServer.GameData.Load(copy);
			foreach (server::GameServer.TableFile table in world.Data.TablesByFile.Values)
			{
				table.Bytes = gzipped.TablesByFile[table.FileName].Bytes;
				table.Hash = gzipped.TablesByFile[table.FileName].Hash;
			}
		}
		finally
		{
			Directory.Delete(copy, true);
		}
	}

	/// <summary>Starts the game with ServerManager's encryption switch on, as it is when no
	/// AssetBundleManager sets it, from its first request.</summary>
	static void StartWithTableEncryption(GameWorld world)
	{
		// A new process's DataTable holds no items or NPCs yet.
		DataTable.Instance.m_mapItemBase.Clear();
		DataTable.Instance.m_mapNpcData.Clear();
		ShopTests.Register(world);
		world.Start();
		// ServerManager.Start copies AssetBundleManager's switch (off).
		Assert.True(world.RunUntil(() => ServerManager.Instance != null && !ServerManager.Instance.IsUsingEncrypt), "no ServerManager");
		ServerManager.Instance.IsUsingEncrypt = true;
	}

	[Fact]
	public void GzippedTablesWithTheirMd5FillDataTable()
	{
		using (GameWorld world = new GameWorld())
		{
			SendTablesGzipped(world);
			StartWithTableEncryption(world);

			Assert.True(world.RunUntil(() => DataTable.Instance.m_mapItemBase.ContainsKey(4300000)), "items not loaded");
			// The Shield's row of ItemTable.txt: GPrice 150.
			Assert.Equal(150, DataTable.Instance.m_mapItemBase[4000100].GPrice);
			Assert.True(world.RunUntil(() => PlayerInfomation.Instance != null && PlayerInfomation.Instance.Nickname == "Maverick"), "not signed in");
		}
	}

	[Fact]
	public void TableWhoseMd5DiffersIsNotLoaded()
	{
		using (GameWorld world = new GameWorld())
		{
			SendTablesGzipped(world);
			world.Data.TablesByFile["ItemTable.gz"].Hash = "0123456789abcdef0123456789abcdef";
			StartWithTableEncryption(world);

			// The NPC table comes just before the item table.
			Assert.True(world.RunUntil(() => DataTable.Instance.m_mapNpcData.Count > 0), "NPCs not loaded");
			world.RunUntil(() => false, 1);
			Assert.Empty(DataTable.Instance.m_mapItemBase);
			Assert.Contains("Table return null", GameManager.Instance.GameMessage);
		}
	}
}

// The servers stand-in's data: plain text files under Data/, read once at the start.
//  - Server.txt       settings of the servers (key=value lines)
//  - ServiceFlag.txt  the service flags the client asks for (key=value lines, sent as they are)
//  - NewPlayer.txt    the record a new player starts with ("Name:Value" lines in the names of the
//                     client's player info, "Inven:" lines for the inventory, "Mail:" lines)
//  - Tables/*.txt     the game tables, one record per line in the client's table format
//                     ("key@Name:Value|Name:Value...*"); the text sent is the lines joined, as the
//                     client's own plain reader joins them, gzip'd when the setting TableGzip is 1;
//                     the MD5 of what is sent is the table's hash
//  - Notices.txt, Events.txt, Leagues.txt, RandomBattle.txt, Offers.txt, Slang.txt,
//    LeagueRewards.txt, Coupons.txt, RandomBoxes.txt, AssetBundleInfo.txt  (see each file's comment lines)
// Lines starting with "//" are comments in every file but the tables.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
	/// <summary>One downloadable table: the reply keys that name it and its bytes.</summary>
	public class TableFile
	{
		/// <summary>Reply key of the file name ("ith") and of the hash ("ithf").</summary>
		public string NameKey;
		public string HashKey;
		/// <summary>Name under /automake/ ("ItemTable.gz").</summary>
		public string FileName;
		/// <summary>What is sent: the table text, gzip'd when the setting TableGzip is 1.</summary>
		public byte[] Bytes;
		/// <summary>MD5 of Bytes as the client computes it: 32 lowercase hex digits.</summary>
		public string Hash;
	}

	public class GameData
	{
		public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
		public readonly List<KeyValuePair<string, string>> ServiceFlags = new List<KeyValuePair<string, string>>();
		public readonly List<string> NewPlayer = new List<string>();
		public readonly List<string> Notices = new List<string>();
		public readonly List<string> Events = new List<string>();
		public readonly List<string> Leagues = new List<string>();
		public readonly List<string> RandomBattle = new List<string>();
		public readonly List<string> Offers = new List<string>();
		public readonly List<string> Slang = new List<string>();
		public readonly List<string> LeagueRewards = new List<string>();
		public readonly List<string> Coupons = new List<string>();
		public readonly List<string> RandomBoxes = new List<string>();
		public readonly List<string> Platform = new List<string>();
		public string AssetBundleInfo = string.Empty;

		/// <summary>Tables by download name.</summary>
		public readonly Dictionary<string, TableFile> TablesByFile = new Dictionary<string, TableFile>(StringComparer.OrdinalIgnoreCase);
		/// <summary>The tables of one language (code "en", "ko" ...), in the order GetInfo names them.</summary>
		public readonly Dictionary<string, List<TableFile>> TablesByLanguage = new Dictionary<string, List<TableFile>>(StringComparer.OrdinalIgnoreCase);
		/// <summary>The item table's records by Index, for prices and types.</summary>
		public readonly Dictionary<int, Dictionary<string, string>> Items = new Dictionary<int, Dictionary<string, string>>();
		/// <summary>The reward table's records, for the prices of the win streak's rebirth.</summary>
		public readonly List<Dictionary<string, string>> Rewards = new List<Dictionary<string, string>>();
		/// <summary>The skin table's records (a skin's levels), for enchanting and selling skins.</summary>
		public readonly List<Dictionary<string, string>> SkinLevels = new List<Dictionary<string, string>>();
		/// <summary>The stage table's records (the mission stages), in table order.</summary>
		public readonly List<Dictionary<string, string>> Stages = new List<Dictionary<string, string>>();

		public string DefaultLanguage = "en";

		// The tables that OnGetInfo loads: reply key of the name, of the hash, the file under Tables/.
		// The string table has one file per language: StringTable_<code>.txt.
		static readonly string[][] TableKeys =
		{
			new[] { "sth", "sthf", "StringTable" },
			new[] { "snth", "snthf", "SceneTable" },
			new[] { "mcth", "mcthf", "GearCostTable" },
			new[] { "gmth", "gmthf", "GlobalMessageTable" },
			new[] { "rth", "rthf", "RewardTable" },
			new[] { "npth", "npthf", "NpcTable" },
			new[] { "ith", "ithf", "ItemTable" },
			new[] { "skth", "skthf", "SkinTable" },
			new[] { "stth", "stthf", "StageData" },
			new[] { "pcardth", "pcardthf", "PilotCardData" },
		};

		public string WebProtocolVersion { get { return Setting("WebProtocolVersion"); } }

		public Guid P2PProtocolVersion { get { return Guid.Parse(Setting("P2PProtocolVersion")); } }

		public string Setting(string key)
		{
			string value;
			return Settings.TryGetValue(key, out value) ? value : string.Empty;
		}

		public int SettingInt(string key)
		{
			int value;
			return int.TryParse(Setting(key), out value) ? value : 0;
		}

		/// <summary>The number of a service flag (ServiceFlags.txt).</summary>
		public int ServiceFlagInt(string name)
		{
			return int.Parse(ServiceFlags.Find(flag => flag.Key == name).Value);
		}

		public static GameData Load(string dir)
		{
			GameData data = new GameData();
			foreach (string line in Lines(Path.Combine(dir, "Server.txt")))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
					data.Settings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
			foreach (string line in Lines(Path.Combine(dir, "ServiceFlag.txt")))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
					data.ServiceFlags.Add(new KeyValuePair<string, string>(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim()));
			}
			data.NewPlayer.AddRange(Lines(Path.Combine(dir, "NewPlayer.txt")));
			data.Notices.AddRange(Lines(Path.Combine(dir, "Notices.txt")));
			data.Events.AddRange(Lines(Path.Combine(dir, "Events.txt")));
			data.Leagues.AddRange(Lines(Path.Combine(dir, "Leagues.txt")));
			data.RandomBattle.AddRange(Lines(Path.Combine(dir, "RandomBattle.txt")));
			data.Offers.AddRange(Lines(Path.Combine(dir, "Offers.txt")));
			data.Slang.AddRange(Lines(Path.Combine(dir, "Slang.txt")));
			data.LeagueRewards.AddRange(Lines(Path.Combine(dir, "LeagueRewards.txt")));
			data.Coupons.AddRange(Lines(Path.Combine(dir, "Coupons.txt")));
			data.RandomBoxes.AddRange(Lines(Path.Combine(dir, "RandomBoxes.txt")));
			data.Platform.AddRange(Lines(Path.Combine(dir, "Platform.txt")));
			data.AssetBundleInfo = File.ReadAllText(Path.Combine(dir, "AssetBundleInfo.txt"));
			if (data.Setting("DefaultLanguage").Length > 0)
				data.DefaultLanguage = data.Setting("DefaultLanguage");

			string tableDir = Path.Combine(dir, "Tables");
			Dictionary<string, TableFile> common = new Dictionary<string, TableFile>();
			List<string> languages = new List<string>();
			foreach (string path in Directory.GetFiles(tableDir, "StringTable_*.txt"))
			{
				string name = Path.GetFileNameWithoutExtension(path);
				languages.Add(name.Substring("StringTable_".Length));
			}
			languages.Sort(StringComparer.Ordinal);

			foreach (string language in languages)
			{
				List<TableFile> list = new List<TableFile>();
				foreach (string[] keys in TableKeys)
				{
					TableFile table;
					if (keys[2] == "StringTable")
					{
						table = data.MakeTable(keys, Path.Combine(tableDir, "StringTable_" + language + ".txt"), "StringTable_" + language + ".gz");
					}
					else if (!common.TryGetValue(keys[2], out table))
					{
						table = data.MakeTable(keys, Path.Combine(tableDir, keys[2] + ".txt"), keys[2] + ".gz");
						common[keys[2]] = table;
					}
					list.Add(table);
				}
				data.TablesByLanguage[language] = list;
			}

			foreach (Dictionary<string, string> record in Records(TableText(Path.Combine(tableDir, "ItemTable.txt"))))
			{
				int index;
				if (record.ContainsKey("Index") && int.TryParse(record["Index"], out index) && !data.Items.ContainsKey(index))
					data.Items.Add(index, record);
			}
			data.Rewards.AddRange(Records(TableText(Path.Combine(tableDir, "RewardTable.txt"))));
			data.SkinLevels.AddRange(Records(TableText(Path.Combine(tableDir, "SkinTable.txt"))));
			data.Stages.AddRange(Records(TableText(Path.Combine(tableDir, "StageData.txt"))));
			return data;
		}

		TableFile MakeTable(string[] keys, string path, string fileName)
		{
			TableFile table = new TableFile();
			table.NameKey = keys[0];
			table.HashKey = keys[1];
			table.FileName = fileName;
			byte[] text = Encoding.UTF8.GetBytes(TableText(path));
			table.Bytes = SettingInt("TableGzip") == 1 ? Gzip(text) : text;
			table.Hash = Md5Hex(table.Bytes);
			TablesByFile[fileName] = table;
			return table;
		}

		/// <summary>The tables for a language code, or for the default language when it has none.</summary>
		public List<TableFile> TablesFor(string language)
		{
			List<TableFile> list;
			if (!string.IsNullOrEmpty(language) && TablesByLanguage.TryGetValue(language, out list))
				return list;
			return TablesByLanguage[DefaultLanguage];
		}

		/// <summary>An item table record, or null.</summary>
		public Dictionary<string, string> Item(int index)
		{
			Dictionary<string, string> record;
			return Items.TryGetValue(index, out record) ? record : null;
		}

		public static string Field(Dictionary<string, string> record, string name)
		{
			string value;
			return record != null && record.TryGetValue(name, out value) ? value : string.Empty;
		}

		public static int FieldInt(Dictionary<string, string> record, string name)
		{
			int value;
			return int.TryParse(Field(record, name), out value) ? value : 0;
		}

		/// <summary>A table file's text: its lines joined without separator, as the client joins them.</summary>
		static string TableText(string path)
		{
			StringBuilder text = new StringBuilder();
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
				text.Append(line);
			return text.ToString();
		}

		/// <summary>Splits table text into records of "Name:Value" fields (after each record's '@').</summary>
		public static IEnumerable<Dictionary<string, string>> Records(string text)
		{
			foreach (string record in text.Split(new[] { '*' }, StringSplitOptions.RemoveEmptyEntries))
			{
				yield return Fields(record.Substring(record.IndexOf('@') + 1), '|');
			}
		}

		/// <summary>"Name:Value" fields joined by separator, by name.</summary>
		public static Dictionary<string, string> Fields(string text, char separator)
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			foreach (string field in text.Split(separator))
			{
				int colon = field.IndexOf(':');
				if (colon > 0)
					fields[field.Substring(0, colon)] = field.Substring(colon + 1);
			}
			return fields;
		}

		/// <summary>A settings file's lines, without blank lines and "//" comments.</summary>
		static List<string> Lines(string path)
		{
			List<string> lines = new List<string>();
			if (!File.Exists(path))
				return lines;
			foreach (string raw in File.ReadAllLines(path, Encoding.UTF8))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("//", StringComparison.Ordinal))
					continue;
				lines.Add(line);
			}
			return lines;
		}

		static byte[] Gzip(byte[] bytes)
		{
			using (MemoryStream output = new MemoryStream())
			{
				using (GZipStream gzip = new GZipStream(output, CompressionLevel.Optimal, true))
					gzip.Write(bytes, 0, bytes.Length);
				return output.ToArray();
			}
		}

		/// <summary>Lowercase hex MD5, two digits a byte, as ServerManager.CreateMd5Hash makes it.</summary>
		public static string Md5Hex(byte[] bytes)
		{
			byte[] hash = MD5.HashData(bytes);
			StringBuilder text = new StringBuilder(32);
			foreach (byte b in hash)
				text.Append(b.ToString("x2"));
			return text.ToString();
		}
	}
}

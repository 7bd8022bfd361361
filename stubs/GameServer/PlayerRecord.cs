// The servers stand-in's record of a player, kept in memory for the run: made at the player's
// first sign-in from Data/NewPlayer.txt, changed by the requests as they ask, and written out in
// the formats of the client's parsers (the "pinf" player info, the "Inven" and "Equip" lists, the
// "lmsg" mail list).
using System;
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
	/// <summary>One inventory entry: an item index and its values by the client's entry type.</summary>
	public class InvenItem
	{
		public int Index;
		/// <summary>"Item" (amount), "MOVLevel", "HPLevel", "TDDMGLevel", "CDGLevel", "PilotageLevel",
		/// "EvadeLevel", "ExpireTime", "Skin", "SkinExp", "PCard", "PCardExp".</summary>
		public readonly SortedDictionary<string, int> Values = new SortedDictionary<string, int>(StringComparer.Ordinal);
	}

	public class Mail
	{
		public string SenderId;
		public long SendTime;
		/// <summary>What the mail gives: "Gold", "Medal", "Life" (fuel), or an item index.</summary>
		public string Type;
		public int Amount;
		public string MsgType;
		/// <summary>Text in the client's localized form ("en#text#ko#text").</summary>
		public string Text;
	}

	public class PlayerRecord
	{
		// The equipment slots, in the names of the client's player info ("Equip" + slot) and of its
		// equip list ("Slot_index").
		public static readonly string[] EquipSlots =
		{
			"Pilot", "Aircraft", "Turret", "Skin", "PCard",
			"MainAircraft", "MainSkin", "SubAircraft1st", "SubSkin1st", "SubAircraft2nd", "SubSkin2nd",
			"Item1", "Item2", "Item3", "Item4", "Item5", "Item6",
		};

		public string Uid;
		public string Nickname = string.Empty;
		public int Level = 1;
		public int Exp;
		public int Gold;
		public int Medal;
		/// <summary>Fuel ("Life" in the client's player info).</summary>
		public int Fuel;
		public readonly SortedDictionary<int, InvenItem> Inven = new SortedDictionary<int, InvenItem>();
		public readonly Dictionary<string, int> Equip = new Dictionary<string, int>();
		public readonly List<Mail> Mails = new List<Mail>();
		/// <summary>Uids of the player's friends.</summary>
		public readonly List<string> Friends = new List<string>();
		/// <summary>Friends the player sent fuel to, with the time it was sent.</summary>
		public readonly Dictionary<string, long> SentFuel = new Dictionary<string, long>();
		/// <summary>The other fields of the player info, by the client's names, in file order.</summary>
		public readonly List<KeyValuePair<string, string>> Other = new List<KeyValuePair<string, string>>();

		/// <summary>Set at registration; the first login info reply reports it ("inp") and clears it.</summary>
		public bool IsNew;
		/// <summary>Token given at login ("serveraccesstoken") that the later requests carry as "cat".</summary>
		public string AccessToken = string.Empty;

		public long RegTime;
		public long LoginTime;
		public long LastLoginTime;

		/// <summary>Takes the price in gold or in medals; false, taking nothing, when there is too little.</summary>
		public bool Pay(bool gold, int price)
		{
			if ((gold ? Gold : Medal) < price)
				return false;
			if (gold)
				Gold -= price;
			else
				Medal -= price;
			return true;
		}

		public int EquipOf(string slot)
		{
			int value;
			return Equip.TryGetValue(slot, out value) ? value : 0;
		}

		public string OtherValue(string name)
		{
			foreach (KeyValuePair<string, string> pair in Other)
			{
				if (pair.Key == name)
					return pair.Value;
			}
			return string.Empty;
		}

		public void SetOther(string name, string value)
		{
			for (int i = 0; i < Other.Count; i++)
			{
				if (Other[i].Key == name)
				{
					Other[i] = new KeyValuePair<string, string>(name, value);
					return;
				}
			}
			Other.Add(new KeyValuePair<string, string>(name, value));
		}

		public void SetOther(string name, int value)
		{
			SetOther(name, value.ToString());
		}

		public InvenItem InvenOf(int index)
		{
			InvenItem item;
			if (!Inven.TryGetValue(index, out item))
			{
				item = new InvenItem();
				item.Index = index;
				Inven.Add(index, item);
			}
			return item;
		}

		public bool Owns(int index)
		{
			return Inven.ContainsKey(index);
		}

		/// <summary>Applies one "Name:Value" line of NewPlayer.txt.</summary>
		public void ApplyField(string name, string value, long now)
		{
			int number;
			int.TryParse(value, out number);
			switch (name)
			{
				case "Nickname": Nickname = value; return;
				case "Level": Level = number; return;
				case "Exp": Exp = number; return;
				case "Gold": Gold = number; return;
				case "Medal": Medal = number; return;
				case "Life": Fuel = number; return;
				case "Inven":
					// "Type_index_value"
					string[] parts = value.Split('_');
					int index, amount;
					if (parts.Length == 3 && int.TryParse(parts[1], out index) && int.TryParse(parts[2], out amount))
						InvenOf(index).Values[parts[0]] = amount;
					return;
				case "Mail":
					// "sender:type:amount:msgtype:text"; sent now
					string[] mail = value.Split(new[] { ':' }, 5);
					if (mail.Length == 5)
					{
						Mail m = new Mail();
						m.SenderId = mail[0];
						m.SendTime = now;
						m.Type = mail[1];
						int.TryParse(mail[2], out m.Amount);
						m.MsgType = mail[3];
						m.Text = mail[4];
						Mails.Add(m);
					}
					return;
				case "Friend":
					Friends.Add(value);
					return;
			}
			if (name.StartsWith("Equip", StringComparison.Ordinal) && Array.IndexOf(EquipSlots, name.Substring(5)) >= 0)
			{
				Equip[name.Substring(5)] = number;
				return;
			}
			SetOther(name, value);
		}

		/// <summary>The inventory list: "Type_index_value" entries joined by ','.</summary>
		public string InvenList()
		{
			StringBuilder text = new StringBuilder();
			foreach (InvenItem item in Inven.Values)
			{
				foreach (KeyValuePair<string, int> value in item.Values)
				{
					if (text.Length > 0)
						text.Append(',');
					text.Append(value.Key).Append('_').Append(item.Index).Append('_').Append(value.Value);
				}
			}
			return text.ToString();
		}

		/// <summary>The equip list that SetEquip reads: "Slot_index" entries joined by ','.</summary>
		public string EquipList()
		{
			string[] listed = { "Aircraft", "Skin", "Turret", "Pilot", "PCard", "Item1", "Item2", "Item3", "Item4", "Item5", "Item6" };
			StringBuilder text = new StringBuilder();
			foreach (string slot in listed)
			{
				if (text.Length > 0)
					text.Append(',');
				text.Append(slot).Append('_').Append(EquipOf(slot));
			}
			return text.ToString();
		}

		/// <summary>The player info that SetPlayerInfo reads: "Name:Value" pairs joined by '|'.</summary>
		public string PlayerInfo()
		{
			List<string> fields = new List<string>();
			fields.Add("Nickname:" + Nickname);
			fields.Add("RegDateTime:" + RegTime);
			fields.Add("LoginDateTime:" + LoginTime);
			fields.Add("LastLoginDateTime:" + LastLoginTime);
			fields.Add("Level:" + Level);
			fields.Add("Exp:" + Exp);
			fields.Add("Gold:" + Gold);
			fields.Add("Medal:" + Medal);
			fields.Add("Life:" + Fuel);
			foreach (string slot in EquipSlots)
				fields.Add("Equip" + slot + ":" + EquipOf(slot));
			foreach (KeyValuePair<string, string> pair in Other)
				fields.Add(pair.Key + ":" + pair.Value);
			fields.Add("Inven:" + InvenList());
			return string.Join("|", fields);
		}

		/// <summary>The mail list that OnGetInfo reads: "sender:time:type:amount:msgtype:text" joined by ','.</summary>
		public string MailList()
		{
			List<string> entries = new List<string>();
			foreach (Mail mail in Mails)
				entries.Add(mail.SenderId + ":" + mail.SendTime + ":" + mail.Type + ":" + mail.Amount + ":" + mail.MsgType + ":" + mail.Text);
			return string.Join(",", entries);
		}
	}

	/// <summary>The players of the run by uid. Lock on the store while reading or changing a record.</summary>
	public class PlayerStore
	{
		readonly GameData data;
		readonly Dictionary<string, PlayerRecord> players = new Dictionary<string, PlayerRecord>(StringComparer.Ordinal);

		public PlayerStore(GameData data)
		{
			this.data = data;
		}

		public object Sync
		{
			get { return players; }
		}

		/// <summary>The player with this uid, or null. Call under Sync.</summary>
		public PlayerRecord Find(string uid)
		{
			PlayerRecord record;
			if (uid != null && players.TryGetValue(uid, out record))
				return record;
			return null;
		}

		/// <summary>Registers a new player from NewPlayer.txt. Call under Sync.</summary>
		public PlayerRecord Register(string uid, long now)
		{
			PlayerRecord record = new PlayerRecord();
			record.Uid = uid;
			record.IsNew = true;
			record.RegTime = now;
			foreach (string line in data.NewPlayer)
			{
				int colon = line.IndexOf(':');
				if (colon > 0)
					record.ApplyField(line.Substring(0, colon).Trim(), line.Substring(colon + 1).Trim(), now);
			}
			players[uid] = record;
			return record;
		}

		/// <summary>Whether another player already uses this nickname. Call under Sync.</summary>
		public bool NicknameTaken(string nickname, string exceptUid)
		{
			foreach (PlayerRecord record in players.Values)
			{
				if (record.Uid != exceptUid && string.Equals(record.Nickname, nickname, StringComparison.OrdinalIgnoreCase))
					return true;
			}
			return false;
		}

		public List<PlayerRecord> All()
		{
			return new List<PlayerRecord>(players.Values);
		}
	}
}

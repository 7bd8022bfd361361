// The hangar: equipping a fighter, turret, pilot, pilot card or the battle items; upgrading a
// fighter's, turret's or pilot's stat; selling a skin.
using System.Collections.Generic;

namespace GameServer
{
	public partial class WebServer
	{
		void RegisterHangar()
		{
			On((int)OPC.GPG_INE, "EquipItem", EquipItem);
			On((int)OPC.GPG_IUG, "Upgrade", Upgrade);
			On((int)EOpCode.OPCode_SELL_SKIN_ITEM_IN_GAME, "SellSkinItem", SellSkinItem);
		}

		/// <summary>
		/// EquipBaseItem sends "eqt" (the item's table Type) and "eqi" (its index), with "eqi1" (a
		/// skin) for a fighter; EquipItem sends "eqt"=Item, "eqi1" = "item1:item2:item3" and "eqi2" =
		/// "item4:item5:item6". ServerManager.OnEquip reads "Type", "ItemIdx", "Inven" and "Equip"
		/// ("Slot_index" joined by ',').
		/// </summary>
		void EquipItem(WebRequest request, WebReply reply)
		{
			string type = request.Get("eqt");
			int index = request.Int("eqi");
			WithPlayer(request, reply, record =>
			{
				if (type == "Item")
				{
					string[] first = request.Get("eqi1").Split(':');
					string[] second = request.Get("eqi2").Split(':');
					for (int i = 0; i < 3; i++)
					{
						int value;
						if (i < first.Length && int.TryParse(first[i], out value))
							record.Equip["Item" + (i + 1)] = value;
						if (i < second.Length && int.TryParse(second[i], out value))
							record.Equip["Item" + (i + 4)] = value;
					}
				}
				else
				{
					if (!record.Owns(index))
					{
						reply.Error(404, "item " + index + " is not in the inventory");
						return;
					}
					switch (type)
					{
						case "Fighter":
							int skin = request.Int("eqi1");
							record.Equip["Aircraft"] = index;
							record.Equip["MainAircraft"] = index;
							record.Equip["Skin"] = skin;
							record.Equip["MainSkin"] = skin;
							break;
						case "Turret":
							record.Equip["Turret"] = index;
							break;
						case "Pilot":
							record.Equip["Pilot"] = index;
							if (record.Owns(index + PilotCardOffset))
								record.Equip["PCard"] = index + PilotCardOffset;
							break;
						case "PCard":
							record.Equip["PCard"] = index;
							break;
						default:
							reply.Error(400, "items of type " + type + " are not equipped");
							return;
					}
				}
				reply.Add("Type", type);
				reply.Add("ItemIdx", index);
				reply.Add("Inven", record.InvenList());
				reply.Add("Equip", record.EquipList());
			});
		}
	

		// The stats an upgrade names ("ugs"): the inventory value of its level, the item table's
		// field of its highest level and the prefix of its price fields (a level's price is the
		// prefix with the level, "MLvUpGold1" ...).
		static readonly Dictionary<string, string[]> UpgradeStats = new Dictionary<string, string[]>
		{
			{ "MOV", new[] { "MOVLevel", "MMaxLV", "MLvUpGold" } },
			{ "HP", new[] { "HPLevel", "HpMaxLv", "HPLvUpGold" } },
			{ "TDDMG", new[] { "TDDMGLevel", "TDMaxLv", "TDLvUpGold" } },
			{ "CDG", new[] { "CDGLevel", "CDGMaxLv", "CDGLvUpGold" } },
		};

		/// <summary>
		/// UpgradeFighter, UpgradeTurret and UpgradePilot send "ugt" (the item's Type), "ugi" (its
		/// index), "ugs" (the stat: MOV, HP, TDDMG, CDG, or EV a pilot's evasion), "ugl" (the level
		/// asked for), "ugp" (the price the client saw) and "utu" 1 in the tutorial, which is free.
		/// The price is the table's: the stat's price field at the current level, or for EV the
		/// DgPctUpGold of the Passive record of the next level. OnUpgrade reads "RemainGold",
		/// "Inven" and "Equip".
		/// </summary>
		void Upgrade(WebRequest request, WebReply reply)
		{
			int index = request.Int("ugi");
			string stat = request.Get("ugs");
			var item = data.Item(index);
			WithPlayer(request, reply, record =>
			{
				if (item == null || !record.Owns(index))
				{
					reply.Error(404, "item " + index + " is not in the inventory");
					return;
				}
				InvenItem entry = record.InvenOf(index);
				string levelKey;
				int price;
				int level;
				if (stat == "EV")
				{
					levelKey = "EvadeLevel";
					entry.Values.TryGetValue(levelKey, out level);
					var next = PassiveLevel(level + 1);
					if (next == null)
					{
						reply.Error(400, "evasion is at its highest level");
						return;
					}
					price = GameData.FieldInt(next, "DgPctUpGold");
				}
				else
				{
					string[] fields;
					if (!UpgradeStats.TryGetValue(stat, out fields))
					{
						reply.Error(400, "no stat " + stat);
						return;
					}
					levelKey = fields[0];
					entry.Values.TryGetValue(levelKey, out level);
					int max = GameData.FieldInt(item, fields[1]);
					if (max > 0 && level >= max)
					{
						reply.Error(400, stat + " is at its highest level");
						return;
					}
					price = GameData.FieldInt(item, fields[2] + level);
				}
				if (request.Int("ugl") != level + 1)
				{
					reply.Error(409, stat + " is at level " + level + ", not " + (request.Int("ugl") - 1));
					return;
				}
				if (request.Int("utu") == 1)
					price = 0;
				if (!record.Pay(true, price))
				{
					reply.Error(402, "not enough gold");
					return;
				}
				entry.Values[levelKey] = level + 1;

				reply.Add("RemainGold", record.Gold);
				reply.Add("Inven", record.InvenList());
				reply.Add("Equip", record.EquipList());
			});
		}

		/// <summary>The item table's Passive record (evasion) of a level, or null.</summary>
		Dictionary<string, string> PassiveLevel(int level)
		{
			foreach (var record in data.Items.Values)
			{
				if (GameData.Field(record, "Type") == "Passive" && GameData.FieldInt(record, "Level") == level)
					return record;
			}
			return null;
		}

		/// <summary>
		/// SellSkinItem sends "skinidx". The skin goes for the SellskinGold and SellskinMedal of its
		/// level in the skin table, and comes off the fighter that wears it. OnSellSkinItem reads
		/// "sellskin_idx", "sellskin_sell_price", "sellskin_remain_gold" and "sellskin_remain_medal".
		/// </summary>
		void SellSkinItem(WebRequest request, WebReply reply)
		{
			int index = request.Int("skinidx");
			WithPlayer(request, reply, record =>
			{
				if (GameData.Field(data.Item(index), "Type") != "Skin" || !record.Owns(index))
				{
					reply.Error(404, "skin " + index + " is not in the inventory");
					return;
				}
				int level;
				record.InvenOf(index).Values.TryGetValue("Skin", out level);
				var levelData = SkinLevel(index, level);
				int gold = GameData.FieldInt(levelData, "SellskinGold");
				int medal = GameData.FieldInt(levelData, "SellskinMedal");
				record.Gold += gold;
				record.Medal += medal;
				record.Inven.Remove(index);
				foreach (string slot in new[] { "Skin", "MainSkin", "SubSkin1st", "SubSkin2nd" })
				{
					if (record.EquipOf(slot) == index)
						record.Equip[slot] = 0;
				}

				reply.Add("sellskin_idx", index);
				reply.Add("sellskin_sell_price", gold > 0 ? gold : medal);
				reply.Add("sellskin_remain_gold", record.Gold);
				reply.Add("sellskin_remain_medal", record.Medal);
			});
		}
	}
}

// The shop: buying an item (also the sign-in's choice of pilot, ServerManager.ChoosePilot), the
// random boxes (their contents, opening one) and the purchases for money, which the store reports
// and which this stand-in never finds paid.
using System;
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>What giving an item did beyond adding it: the amount over its MaxAmount, paid out as
	/// its AlterGold/AlterMedal, and a skin's enchant (level and experience before and after).</summary>
	public class GrantResult
	{
		public int Over;
		public int DupGold;
		public int DupMedal;
		public int EncLvBegin;
		public int EncLvEnd;
		public int EncExpBegin;
		public int EncExpEnd;
	}

	public partial class WebServer
	{
		/// <summary>The pilot card that goes with a pilot: the pilot's index plus this (ChoicePilot's rule).</summary>
		const int PilotCardOffset = 500000;

		void RegisterShop()
		{
			On((int)EOpCode.OPCode_BUY_ITEM_IN_GAME, "BuyItem", BuyItem);
			On(RECV_PROTOCOL.REQ_RANDOMBOX_EVENT_INFO, "RandomBoxEventInfo", RandomBoxEventInfo);
			On(RECV_PROTOCOL.GET_RANDOMBOX_DETIAL_INFO, "RandomBoxDetailInfo", RandomBoxDetailInfo);
			On(RECV_PROTOCOL.GET_RANDOMBOX_OPEN_INFO, "RandomBoxOpenInfo", RandomBoxOpenInfo);
			On(RECV_PROTOCOL.PURCHASE_ITEM, "SendPurchase", Purchase);
		}

		/// <summary>
		/// BuyItem / ChoosePilot send "bim" (pay method: "G" gold, else medals), "bii" (item index)
		/// and "bia" (amount). The price is the item table's GPrice or MPrice times the amount.
		/// ServerManager.OnBuyItem reads "Method", "RemainGold", "RemainMedal" and "Inven" (the
		/// whole inventory).
		/// </summary>
		void BuyItem(WebRequest request, WebReply reply)
		{
			string method = request.Get("bim");
			int index = request.Int("bii");
			int amount = Math.Max(1, request.Int("bia"));
			var item = data.Item(index);
			if (item == null)
			{
				reply.Error(404, "no item " + index);
				return;
			}
			WithPlayer(request, reply, record =>
			{
				bool gold = method == "G";
				int price = GameData.FieldInt(item, gold ? "GPrice" : "MPrice") * amount;
				if (!record.Pay(gold, price))
				{
					reply.Error(402, gold ? "not enough gold" : "not enough medals");
					return;
				}
				Grant(record, index, amount);

				reply.Add("Method", method);
				reply.Add("RemainGold", record.Gold);
				reply.Add("RemainMedal", record.Medal);
				reply.Add("Inven", record.InvenList());
			});
		}

		/// <summary>
		/// Puts an item of the item table into the inventory: its amount ("Item", up to the table's
		/// MaxAmount when that is set; what is over it is paid out as the table's AlterGold and
		/// AlterMedal), and for a new fighter or turret its upgrade levels at 1; a pilot brings its
		/// pilot card. A new skin starts at level 1 ("Skin") with no experience ("SkinExp"); a skin
		/// already owned gains SkinDuplicateExp a unit and goes up the levels of the skin table
		/// (a level's UpgradeNum is the experience it needs), up to the skin's SkinMaxLV.
		/// </summary>
		GrantResult Grant(PlayerRecord record, int index, int amount)
		{
			GrantResult result = new GrantResult();
			var item = data.Item(index);
			string type = GameData.Field(item, "Type");
			bool isNew = !record.Owns(index);
			InvenItem entry = record.InvenOf(index);

			if (type == "Skin")
			{
				int level, exp;
				entry.Values.TryGetValue("Skin", out level);
				entry.Values.TryGetValue("SkinExp", out exp);
				if (isNew)
				{
					entry.Values["Item"] = 1;
					level = 1;
					amount--;
				}
				result.EncLvBegin = level;
				result.EncExpBegin = exp;
				exp += amount * data.SettingInt("SkinDuplicateExp");
				int maxLevel = GameData.FieldInt(item, "SkinMaxLV");
				while (maxLevel == 0 || level < maxLevel)
				{
					var next = SkinLevel(index, level + 1);
					if (next == null || exp < GameData.FieldInt(next, "UpgradeNum"))
						break;
					level++;
				}
				entry.Values["Skin"] = level;
				entry.Values["SkinExp"] = exp;
				result.EncLvEnd = level;
				result.EncExpEnd = exp;
				return result;
			}

			int have;
			entry.Values.TryGetValue("Item", out have);
			int total = have + amount;
			int max = GameData.FieldInt(item, "MaxAmount");
			if (max > 0 && total > max)
			{
				result.Over = total - max;
				result.DupGold = result.Over * GameData.FieldInt(item, "AlterGold");
				result.DupMedal = result.Over * GameData.FieldInt(item, "AlterMedal");
				record.Gold += result.DupGold;
				record.Medal += result.DupMedal;
				total = max;
			}
			entry.Values["Item"] = total;

			if (isNew && type == "Fighter")
			{
				entry.Values["MOVLevel"] = 1;
				entry.Values["HPLevel"] = 1;
				entry.Values["PilotageLevel"] = 1;
			}
			else if (isNew && type == "Turret")
			{
				entry.Values["TDDMGLevel"] = 1;
				entry.Values["CDGLevel"] = 1;
			}
			else if (type == "Pilot")
			{
				if (isNew)
					entry.Values["EvadeLevel"] = 1;
				int card = index + PilotCardOffset;
				if (GameData.Field(data.Item(card), "Type") == "PCard" && !record.Owns(card))
				{
					InvenItem cardEntry = record.InvenOf(card);
					cardEntry.Values["PCard"] = 0;
					cardEntry.Values["PCardExp"] = 0;
				}
			}
			return result;
		}

		/// <summary>The skin table's record of a skin's level, or null.</summary>
		Dictionary<string, string> SkinLevel(int skin, int level)
		{
			foreach (var record in data.SkinLevels)
			{
				if (GameData.FieldInt(record, "ParentItemIndex") == skin && GameData.FieldInt(record, "LV") == level)
					return record;
			}
			return null;
		}

		/// <summary>
		/// The limited and sale events of the boxes (SetRandomBoxEventInfo reads "servertime",
		/// "serverweek", "rbox_limit_data" and "rbox_sale_data"): this server runs none, so the shop
		/// sells every box at its table price.
		/// </summary>
		void RandomBoxEventInfo(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				reply.Add("servertime", Now());
				reply.Add("serverweek", Week());
			});
		}

		/// <summary>A random box of the item table and its price, by its BuyType ("G" gold, "M" medals).</summary>
		Dictionary<string, string> RandomBox(WebRequest request, WebReply reply, out int price)
		{
			price = 0;
			int index = request.Int("rbox_idx");
			var box = data.Item(index);
			if (GameData.Field(box, "Type") != "Randombox")
			{
				reply.Error(404, "no random box " + index);
				return null;
			}
			string buyType = GameData.Field(box, "BuyType");
			price = GameData.FieldInt(box, buyType == "G" ? "GPrice" : "MPrice");
			return box;
		}

		/// <summary>The prizes of a box: the lines of RandomBoxes.txt of its BoxGroup1..3, as
		/// { prize, count, weight }, by group.</summary>
		List<List<string[]>> RandomBoxGroups(Dictionary<string, string> box)
		{
			List<List<string[]>> groups = new List<List<string[]>>();
			for (int i = 1; i <= 3; i++)
			{
				string group = GameData.Field(box, "BoxGroup" + i);
				if (group.Length == 0 || group == "0")
					continue;
				List<string[]> prizes = new List<string[]>();
				foreach (string line in data.RandomBoxes)
				{
					string[] parts = line.Split(':');
					if (parts.Length == 4 && parts[0].Trim() == group)
						prizes.Add(new[] { parts[1].Trim(), parts[2].Trim(), parts[3].Trim() });
				}
				if (prizes.Count > 0)
					groups.Add(prizes);
			}
			return groups;
		}

		/// <summary>
		/// RandomBoxDetailInfo sends "rbox_idx", "rbox_key", "rbox_price" and, for a box in the
		/// mailbox, "rom" (the mail). SetRandomBoxDetailInfo reads "rbox_detail_idx",
		/// "rbox_detail_key", "rbox_detail_price", "rbox_detail_rom" (the mail, handed back to
		/// RandomBoxGetGift) and "rbox_detail_data": the prizes, "IDX:prize,CNT:count" joined by '|'.
		/// </summary>
		void RandomBoxDetailInfo(WebRequest request, WebReply reply)
		{
			int price;
			var box = RandomBox(request, reply, out price);
			if (box == null)
				return;
			WithPlayer(request, reply, record =>
			{
				List<string> prizes = new List<string>();
				foreach (List<string[]> group in RandomBoxGroups(box))
				{
					foreach (string[] prize in group)
						prizes.Add("IDX:" + prize[0] + ",CNT:" + prize[1]);
				}
				reply.Add("rbox_detail_idx", GameData.Field(box, "Index"));
				if (request.Get("rbox_key").Length > 0)
					reply.Add("rbox_detail_key", request.Get("rbox_key"));
				reply.Add("rbox_detail_price", request.Get("rom").Length > 0 ? 0 : price);
				if (request.Get("rom").Length > 0)
					reply.Add("rbox_detail_rom", request.Get("rom"));
				reply.Add("rbox_detail_data", string.Join("|", prizes));
			});
		}

		/// <summary>
		/// RandomBoxOpenInfo sends "rbox_idx", "rbox_key" and "rbox_price": one box, paid at its
		/// table price. OnRandomBoxOpenInfo reads "rbox_open_idx", "rbox_open_data" (what
		/// OpenRandomBox drew), the event data with "servertime", "Equip", the balances
		/// "rbox_open_remain_gold", "rbox_open_remain_medal", "rbox_open_remain_life" and "Inven".
		/// </summary>
		void RandomBoxOpenInfo(WebRequest request, WebReply reply)
		{
			int price;
			var box = RandomBox(request, reply, out price);
			if (box == null)
				return;
			WithPlayer(request, reply, record =>
			{
				bool gold = GameData.Field(box, "BuyType") == "G";
				if (!record.Pay(gold, price))
				{
					reply.Error(402, gold ? "not enough gold" : "not enough medals");
					return;
				}

				reply.Add("rbox_open_idx", GameData.Field(box, "Index"));
				reply.Add("rbox_open_data", OpenRandomBox(record, box));
				reply.Add("servertime", Now());
				reply.Add("serverweek", Week());
				reply.Add("Equip", record.EquipList());
				reply.Add("rbox_open_remain_gold", record.Gold);
				reply.Add("rbox_open_remain_medal", record.Medal);
				reply.Add("rbox_open_remain_life", record.Fuel);
				reply.Add("Inven", record.InvenList());
			});
		}

		/// <summary>
		/// Draws one prize, by weight, from each group of the box and gives it. The answer is the
		/// "rbox_open_data" that SetRandomBoxOpenInfo reads: per prize "IDX:prize,CNT:count" with
		/// "OVER", "DUPG", "DUPM" (the part over its MaxAmount and what it paid out) and "ENCLVB",
		/// "ENCLVE", "ENCXPB", "ENCXPE" (a skin's enchant), joined by '|'. A box that came by mail
		/// is opened the same way.
		/// </summary>
		public string OpenRandomBox(PlayerRecord record, Dictionary<string, string> box)
		{
			List<string> opened = new List<string>();
			foreach (List<string[]> group in RandomBoxGroups(box))
			{
				int total = 0;
				foreach (string[] prize in group)
					total += Math.Max(0, ParseInt(prize[2]));
				int roll = Random.Shared.Next(Math.Max(1, total));
				string[] drawn = group[group.Count - 1];
				foreach (string[] prize in group)
				{
					roll -= Math.Max(0, ParseInt(prize[2]));
					if (roll < 0)
					{
						drawn = prize;
						break;
					}
				}

				int count = ParseInt(drawn[1]);
				GrantResult result = new GrantResult();
				switch (drawn[0])
				{
					case "G": record.Gold += count; break;
					case "M": record.Medal += count; break;
					case "L": record.Fuel += count; break;
					default: result = Grant(record, ParseInt(drawn[0]), count); break;
				}
				opened.Add("IDX:" + drawn[0] + ",CNT:" + count
					+ ",OVER:" + result.Over + ",DUPG:" + result.DupGold + ",DUPM:" + result.DupMedal
					+ ",ENCLVB:" + result.EncLvBegin + ",ENCLVE:" + result.EncLvEnd
					+ ",ENCXPB:" + result.EncExpBegin + ",ENCXPE:" + result.EncExpEnd);
			}
			return string.Join("|", opened);
		}

		static int ParseInt(string text)
		{
			int value;
			return int.TryParse(text, out value) ? value : 0;
		}

		/// <summary>
		/// SendPurchase: the store's report of a purchase for money ("dtid" the item, "pusc" 1 when
		/// the store says paid, "odid" and "ogdt" its order and receipt). This server has no store
		/// to check a receipt with, so no purchase is ever paid and nothing is given: "RetCode" 1
		/// (cancelled) when the store reports no payment, 0 (failed) otherwise; "medal" is the
		/// balance, unchanged.
		/// </summary>
		void Purchase(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				reply.Add("medal", record.Medal);
				reply.Add("RetCode", request.Int("pusc") == 1 ? 0 : 1);
			});
		}
	}
}

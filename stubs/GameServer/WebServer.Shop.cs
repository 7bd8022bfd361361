// The shop: buying an item (also the sign-in's choice of pilot, ServerManager.ChoosePilot).
using System;

namespace GameServer
{
	public partial class WebServer
	{
		/// <summary>The pilot card that goes with a pilot: the pilot's index plus this (ChoicePilot's rule).</summary>
		const int PilotCardOffset = 500000;

		void RegisterShop()
		{
			On((int)EOpCode.OPCode_BUY_ITEM_IN_GAME, "BuyItem", BuyItem);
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
				if ((gold ? record.Gold : record.Medal) < price)
				{
					reply.Error(402, gold ? "not enough gold" : "not enough medals");
					return;
				}
				if (gold)
					record.Gold -= price;
				else
					record.Medal -= price;
				Grant(record, index, amount);

				reply.Add("Method", method);
				reply.Add("RemainGold", record.Gold);
				reply.Add("RemainMedal", record.Medal);
				reply.Add("Inven", record.InvenList());
			});
		}

		/// <summary>
		/// Puts an item of the item table into the inventory: its amount ("Item", up to the table's
		/// MaxAmount when that is set), and for a new fighter or turret its upgrade levels at 1; a
		/// pilot brings its pilot card.
		/// </summary>
		void Grant(PlayerRecord record, int index, int amount)
		{
			var item = data.Item(index);
			string type = GameData.Field(item, "Type");
			bool isNew = !record.Owns(index);
			InvenItem entry = record.InvenOf(index);
			int have;
			entry.Values.TryGetValue("Item", out have);
			int total = have + amount;
			int max = GameData.FieldInt(item, "MaxAmount");
			if (max > 0 && total > max)
				total = max;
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
				int card = index + PilotCardOffset;
				if (GameData.Field(data.Item(card), "Type") == "PCard" && !record.Owns(card))
				{
					InvenItem cardEntry = record.InvenOf(card);
					cardEntry.Values["PCard"] = 0;
					cardEntry.Values["PCardExp"] = 0;
				}
			}
		}
	}
}

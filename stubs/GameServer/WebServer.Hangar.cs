// The hangar: equipping a fighter, turret, pilot, pilot card or the battle items.
namespace GameServer
{
	public partial class WebServer
	{
		void RegisterHangar()
		{
			On((int)OPC.GPG_INE, "EquipItem", EquipItem);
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
	}
}

// Mail and gifts: the mail list, receiving one mail or all of them, and the platform's gifts that
// arrive for the player.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class WebServer
	{
		void RegisterMail()
		{
			On((int)Protocol.GetMsg, "MsgRefresh", MailList);
			On((int)OPC.GPG_ERG, "GetGift", ReceiveMail);
			On((int)Protocol.ReceiveGift, "ReceiveGift", PlatformGift);
		}

		/// <summary>
		/// ServerManager.MsgRefresh / OnMsgRefresh read "lmcnt" and "lmsg", the mails as
		/// "sender:time:type:amount:msgtype:text" joined by ','.
		/// </summary>
		void MailList(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				reply.Add("lmcnt", record.Mails.Count);
				reply.Add("lmsg", record.MailList());
			});
		}

		/// <summary>
		/// GetGift (no "rom": every mail) and IndividualGetGift ("rom": the one mail, in the list's
		/// own six fields). Each mail received is given and removed. OnGetGift reads the player info
		/// "pinf", "inven" and "Equip"; "cantrecv" only when a mail could not be received, which a
		/// "rom" that names no mail in the box is. RandomBoxGetGift sends a random box's mail as
		/// "rom" too, and OnGetGift reads its answer as a box opening (OnRandomBoxOpenInfo): a random
		/// box received is opened, with "rbox_open_idx", "rbox_open_data" and "servertime".
		/// </summary>
		void ReceiveMail(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				string rom = request.Get("rom");
				List<Mail> received = new List<Mail>();
				if (rom.Length == 0)
				{
					received.AddRange(record.Mails);
				}
				else
				{
					Mail mail = FindMail(record, rom);
					if (mail != null)
						received.Add(mail);
					else
						reply.Add("cantrecv", WebReply.Escape(rom));
				}
				List<string> opened = new List<string>();
				string openedBox = null;
				foreach (Mail mail in received)
				{
					Dictionary<string, string> box = RandomBoxOf(mail);
					if (box != null)
					{
						for (int i = 0; i < mail.Amount; i++)
							opened.Add(OpenRandomBox(record, box));
						openedBox = GameData.Field(box, "Index");
					}
					else
					{
						GrantResult given = GiveMail(record, mail);
						// A skin received: its enchant, which OnGetGift reads from "skin_data".
						if (given != null && given.EncLvBegin > 0)
							reply.Add("skin_data", "IDX:" + mail.Type + ",ENCLVB:" + given.EncLvBegin + ",ENCLVE:" + given.EncLvEnd + ",ENCXPB:" + given.EncExpBegin + ",ENCXPE:" + given.EncExpEnd);
					}
					record.Mails.Remove(mail);
				}
				if (openedBox != null)
				{
					reply.Add("rbox_open_idx", openedBox);
					reply.Add("rbox_open_data", string.Join("|", opened));
					reply.Add("servertime", Now());
					reply.Add("serverweek", Week());
				}
				reply.Add("recvcnt", received.Count);
				reply.Add("pinf", record.PlayerInfo());
				reply.Add("inven", record.InvenList());
				reply.Add("Equip", record.EquipList());
			});
		}

		/// <summary>The mail whose six fields are the text rom ("sender:time:type:amount:msgtype:text").</summary>
		static Mail FindMail(PlayerRecord record, string rom)
		{
			foreach (Mail mail in record.Mails)
			{
				string text = mail.SenderId + ":" + mail.SendTime + ":" + mail.Type + ":" + mail.Amount + ":" + mail.MsgType + ":" + mail.Text;
				if (text == rom)
					return mail;
			}
			return null;
		}

		/// <summary>The random box of the item table that a mail gives, or null.</summary>
		Dictionary<string, string> RandomBoxOf(Mail mail)
		{
			int index;
			if (!int.TryParse(mail.Type, out index) || index <= 0)
				return null;
			Dictionary<string, string> item = data.Item(index);
			return GameData.Field(item, "Type") == "Randombox" ? item : null;
		}

		/// <summary>Adds what a mail gives: "Gold", "Medal", "Life" (fuel) or an item index (as a purchase gives
		/// it, and then what giving it did).</summary>
		GrantResult GiveMail(PlayerRecord record, Mail mail)
		{
			switch (mail.Type)
			{
				case "Gold": record.Gold += mail.Amount; return null;
				case "Medal": record.Medal += mail.Amount; return null;
				case "Life": record.Fuel += mail.Amount; return null;
			}
			int index;
			if (int.TryParse(mail.Type, out index) && index > 0)
				return Grant(record, index, mail.Amount);
			return null;
		}

		/// <summary>
		/// ReceiveGift: the platform reports a gift sent by "arg1" to this player; it waits in the
		/// mailbox as one unit of fuel. The answer is not read (OnReceiveGift is empty).
		/// </summary>
		void PlatformGift(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record => AddMail(record, request.Get("arg1"), "Life", 1));
		}

		/// <summary>A gift from a player into the mailbox; "none" as its text lets the client name the sender.</summary>
		static void AddMail(PlayerRecord record, string sender, string type, int amount)
		{
			Mail mail = new Mail();
			mail.SenderId = sender;
			mail.SendTime = Now();
			mail.Type = type;
			mail.Amount = amount;
			mail.MsgType = "0";
			mail.Text = "none";
			record.Mails.Add(mail);
		}
	}
}

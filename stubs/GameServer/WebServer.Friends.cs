// Friends: the platform's accounts and friend lists (Data/Platform.txt), the friend list sent at
// sign-in, fuel gifts, the message, gift and push switches, the friendship reward, brag points,
// the platform's gifting timer and the invitations.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class WebServer
	{
		void RegisterFriends()
		{
			On((int)EOpCode.OPCode_LOAD_FRIEND_INFO_TO_MY_FRIEND_FB_ID_LIST, "RegistFriendList", RegisterFriendList);
			On((int)Protocol.GiftsFuel, "GiftsFuel", GiftFuel);
			On(300, "GiftSwitchTry", Switch("GiftRecvSwitch"));
			On(316, "MsgSwitch", Switch("MsgRecvSwitch"));
			On((int)Protocol.GetFriendShipReward, "GetFriendShipReward", FriendshipReward);
			On((int)Protocol.AddRankupPoint, "AddBragPoint", BragPoint);
			On((int)OPC.GPG_GPT_TI, "CheckGiftingTime", GiftingTimeLeft);
			On((int)OPC.GPG_GPT_UT, "SetgiftingTime", GiftingTimeSet);
			On((int)REQUEST.EVENTSCOMMON_SETPPISWITCH, "SetPPISwitch", PushSwitch);
			On(RECV_PROTOCOL.GET_INVITATION_REJECTLIST, "RefreshInvitationRejectList", InvitationList);
			On((int)Protocol.KakaoInviteSuccessAndServerProcess, "KakaoInviteSuccessAndServerProcess", Invited);
			On((int)Protocol.InvitedRewardCall, "InvitedRewardCall", InvitedReward);
			lock (players.Sync)
			{
				foreach (string[] account in PlatformAccounts())
				{
					if (account[3].Length == 0)
						continue;
					PlayerRecord player = players.Register("FB_" + account[0], Now());
					player.Nickname = account[1];
					player.SetOther("TopScore", account[3]);
					player.SetOther("WeeklyTopScore", account[3]);
				}
			}
		}

		/// <summary>Platform.txt's accounts: id, name, friends' ids (','), top score.</summary>
		IEnumerable<string[]> PlatformAccounts()
		{
			foreach (string line in data.Platform)
			{
				string[] fields = line.Split(':');
				if (fields.Length == 4)
					yield return fields;
			}
		}

		/// <summary>
		/// GET /platform/ID/me and /platform/ID/friends: the account ID and its friends as the
		/// platform's plugin hands them to SocialManager.ResultMe and ResultFriendsInfo
		/// ({"FacebookId", "Name", "PictureUrl"}; the friends an array of them).
		/// </summary>
		string PlatformAnswer(string path)
		{
			string[] parts = path.Split('/');
			List<string> friends = new List<string>();
			foreach (string[] account in PlatformAccounts())
			{
				if (account[0] == parts[0] && parts.Length > 1 && parts[1] == "me")
					return PlatformUser(account);
				if (Array.IndexOf(account[2].Split(','), parts[0]) >= 0)
					friends.Add(PlatformUser(account));
			}
			return "[" + string.Join(",", friends) + "]";
		}

		static string PlatformUser(string[] account)
		{
			return "{\"FacebookId\":\"" + account[0] + "\",\"Name\":\"" + account[1] + "\",\"PictureUrl\":\"\"}";
		}

		/// <summary>The player's platform friends who play become its friends.</summary>
		void AddPlatformFriends(PlayerRecord record)
		{
			foreach (string[] account in PlatformAccounts())
			{
				string uid = "FB_" + account[0];
				if (record.Uid.StartsWith("FB_", StringComparison.Ordinal) && Array.IndexOf(account[2].Split(','), record.Uid.Substring(3)) >= 0 && players.Find(uid) != null && !record.Friends.Contains(uid))
					record.Friends.Add(uid);
			}
		}

		/// <summary>A switch request: "arg1" is kept under the player info name; the answer is not read.</summary>
		Handler Switch(string field)
		{
			return (request, reply) => WithPlayer(request, reply, record => record.SetOther(field, request.Int("arg1")));
		}

		/// <summary>
		/// RegistFriendList: "frl" names the platform friends ("FB_id" joined by ',', or
		/// "NO_FRIEND"). Those that are registered players become the player's friends; the answer
		/// is the friends' ranking "rlst", as RefreshRankList's.
		/// </summary>
		void RegisterFriendList(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				foreach (string uid in request.Get("frl").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					if (uid != record.Uid && players.Find(uid) != null && !record.Friends.Contains(uid))
						record.Friends.Add(uid);
				}
				FriendRanking(request, reply);
			});
		}

		/// <summary>
		/// GiftsFuel: "arg1" is the friend's uid. OnGiftsFuel reads "response": 1 sent (with
		/// "Friendship", "rwdtype" and "rwdamount", the sender's reward), 0 already sent within the
		/// interval, 100000 and above refused (100000: no such player; 100001: the friend does not
		/// take gifts). The friend gets one unit of fuel in the mailbox.
		/// </summary>
		void GiftFuel(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				string uid = request.Get("arg1");
				PlayerRecord friend = players.Find(uid);
				if (friend == null || uid == record.Uid)
				{
					reply.Add("response", 100000);
					return;
				}
				if (friend.OtherValue("GiftRecvSwitch") == "0")
				{
					reply.Add("response", 100001);
					return;
				}
				long sent;
				long now = Now();
				if (record.SentFuel.TryGetValue(uid, out sent) && now - sent < data.SettingInt("GiftFuelIntervalSeconds"))
				{
					reply.Add("response", 0);
					return;
				}
				record.SentFuel[uid] = now;
				AddMail(friend, record.Uid, "Life", 1);
				int friendship = OtherInt(record, "Friendship") + data.SettingInt("GiftFuelFriendship");
				record.SetOther("Friendship", friendship);
				reply.Add("response", 1);
				reply.Add("Friendship", friendship);
				reply.Add("rwdtype", "Friendship");
				reply.Add("rwdamount", data.SettingInt("GiftFuelFriendship"));
			});
		}

		/// <summary>
		/// GetFriendShipReward: the friendship points buy the reward of Server.txt
		/// (FriendshipRewardType "G"/"M" or an item index, FriendshipRewardAmount, at
		/// FriendshipRewardCost points). OnGetFriendShipReward takes "RemainFriendship" as its
		/// points, so the answer carries the points left.
		/// </summary>
		void FriendshipReward(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				int cost = data.SettingInt("FriendshipRewardCost");
				int points = OtherInt(record, "Friendship");
				if (points < cost)
				{
					reply.Add("ItemType", "none");
					reply.Add("RemainFriendship", points);
					return;
				}
				record.SetOther("Friendship", points - cost);
				GiveReward(record, "FriendshipReward", reply);
				reply.Add("RemainFriendship", points - cost);
				reply.Add("RemainGold", record.Gold);
				reply.Add("RemainMedal", record.Medal);
				reply.Add("Inven", record.InvenList());
			});
		}

		/// <summary>AddBragPoint: OnAddRankupPoint reads "PlusPoint" and "RemainFriendship" (the new total).</summary>
		void BragPoint(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				int plus = data.SettingInt("BragFriendship");
				int friendship = OtherInt(record, "Friendship") + plus;
				record.SetOther("Friendship", friendship);
				reply.Add("PlusPoint", plus);
				reply.Add("RemainFriendship", friendship);
			});
		}

		/// <summary>CheckGiftingTime: "LeftTime", seconds before the platform gift may be sent again.</summary>
		void GiftingTimeLeft(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				long set;
				long.TryParse(record.OtherValue("GiftingTime"), out set);
				long left = set == 0 ? 0 : set + data.SettingInt("GiftingIntervalSeconds") - Now();
				reply.Add("LeftTime", left < 0 ? 0 : left);
			});
		}

		/// <summary>SetgiftingTime: the platform gift was sent now. The answer is not read.</summary>
		void GiftingTimeSet(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record => record.SetOther("GiftingTime", Now().ToString()));
		}

		/// <summary>SetPPISwitch: "arg1" 1/0; OnSetPPISwitch reads it back as "response".</summary>
		void PushSwitch(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				int on = request.Int("arg1") == 1 ? 1 : 0;
				record.SetOther("PPISwitch", on);
				reply.Add("response", on);
			});
		}

		/// <summary>
		/// The invitations the player sent: "invcnt" and "invlst", "id:seconds since:0" joined by ','
		/// (ParseInvitationRejectList).
		/// </summary>
		void InvitationList(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				List<string> entries = new List<string>();
				long now = Now();
				foreach (KeyValuePair<string, long> sent in Invitations(record))
					entries.Add(sent.Key + ":" + (now - sent.Value) + ":0");
				reply.Add("invcnt", entries.Count);
				reply.Add("invlst", string.Join(",", entries));
			});
		}

		/// <summary>
		/// KakaoInviteSuccessAndServerProcess: "tuid" was invited. The answer carries "RetCode",
		/// "InvitedCount", "TodayInvitedCount", "FriendshipPoint" and "InvitePlayerInfo" ("id:0").
		/// </summary>
		void Invited(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				string target = request.Get("tuid");
				Dictionary<string, long> sent = Invitations(record);
				if (target.Length > 0 && !sent.ContainsKey(target))
					sent[target] = Now();
				record.SetOther("Invitations", Join(sent));
				int today = 0;
				long dayStart = NextDayStart() - 86400;
				foreach (long time in sent.Values)
				{
					if (time >= dayStart)
						today++;
				}
				record.SetOther("InvitedCount", sent.Count);
				reply.Add("RetCode", 200);
				reply.Add("InvitedCount", sent.Count);
				reply.Add("TodayInvitedCount", today);
				reply.Add("FriendshipPoint", OtherInt(record, "Friendship"));
				reply.Add("InvitePlayerInfo", target + ":0");
			});
		}

		/// <summary>
		/// Gives the reward of Server.txt's NAMEType ("G", "M" or an item index) and NAMEAmount, as
		/// a received mail gives it, and answers "ItemType" and "ItemAmount".
		/// </summary>
		void GiveReward(PlayerRecord record, string name, WebReply reply)
		{
			string type = data.Setting(name + "Type");
			int amount = data.SettingInt(name + "Amount");
			Mail reward = new Mail();
			reward.Type = type == "G" ? "Gold" : type == "M" ? "Medal" : type;
			reward.Amount = amount;
			GiveMail(record, reward);
			reply.Add("ItemType", type);
			reply.Add("ItemAmount", amount);
		}

		/// <summary>InvitedRewardCall: the invitation reward of Server.txt (InviteRewardType, InviteRewardAmount).</summary>
		void InvitedReward(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				GiveReward(record, "InviteReward", reply);
				reply.Add("RemainGold", record.Gold);
				reply.Add("RemainMedal", record.Medal);
				reply.Add("Inven", record.InvenList());
			});
		}

		/// <summary>The invitations kept in the record ("id;time" pairs joined by ';').</summary>
		static Dictionary<string, long> Invitations(PlayerRecord record)
		{
			Dictionary<string, long> sent = new Dictionary<string, long>();
			string[] parts = record.OtherValue("Invitations").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i + 1 < parts.Length; i += 2)
			{
				long time;
				long.TryParse(parts[i + 1], out time);
				sent[parts[i]] = time;
			}
			return sent;
		}

		static string Join(Dictionary<string, long> sent)
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, long> pair in sent)
			{
				parts.Add(pair.Key);
				parts.Add(pair.Value.ToString());
			}
			return string.Join(";", parts);
		}
	}
}

// Notices and events: skipping today's notices and events, and coupons. The notice and event
// lists themselves go out with the login info (WebServer.SignIn) and the polling (WebServer.Start).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class WebServer
	{
		void RegisterNotices()
		{
			On((int)REQUEST.EVENTSCOMMON_SKIPNOTICE, "NoticeSkipAlarm", (request, reply) => SkipToday(request, reply, "SkipNoticeAlarm"));
			On((int)REQUEST.EVENTSCOMMON_SKIPEVENT, "EventSkipAlarm", (request, reply) => SkipToday(request, reply, "SkipEventAlarm"));
			On((int)REQUEST.EVENTSCOMMON_REGISTERCOUPONAPPLY, "RegisterCouponTry", Coupon);
		}

		/// <summary>
		/// NoticeSkipAlarm / EventSkipAlarm: the player skips them for today. "response" is the time
		/// of the skip, which the client keeps (and the player info reports) and compares by day
		/// with the server time.
		/// </summary>
		void SkipToday(WebRequest request, WebReply reply, string field)
		{
			WithPlayer(request, reply, record =>
			{
				long now = Now();
				record.SetOther(field, now.ToString());
				reply.Add("response", now);
			});
		}

		/// <summary>
		/// RegisterCouponTry ("cupn"): Coupons.txt lists the coupons. "RetCode" 200 with
		/// "rewardItem" and "itemAmount" gives it; ERR-9000 refuses guests (uid "A_..."), ERR-1003
		/// a coupon the player already used, ERR-1005 an unknown one.
		/// </summary>
		void Coupon(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				string serial = request.Get("cupn").Trim();
				string[] coupon = null;
				foreach (string line in data.Coupons)
				{
					string[] fields = line.Split(':');
					if (fields.Length == 3 && string.Equals(fields[0], serial, StringComparison.OrdinalIgnoreCase))
						coupon = fields;
				}
				List<string> used = new List<string>(record.OtherValue("Coupons").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
				if (record.Uid.StartsWith("A_", StringComparison.Ordinal))
				{
					reply.Add("RetCode", "ERR-9000");
					return;
				}
				if (coupon == null)
				{
					reply.Add("RetCode", "ERR-1005");
					return;
				}
				if (used.Contains(coupon[0]))
				{
					reply.Add("RetCode", "ERR-1003");
					return;
				}
				used.Add(coupon[0]);
				record.SetOther("Coupons", string.Join(";", used));
				int amount;
				int.TryParse(coupon[2], out amount);
				Mail reward = new Mail();
				reward.Type = coupon[1] == "G" ? "Gold" : coupon[1] == "M" ? "Medal" : coupon[1];
				reward.Amount = amount;
				GiveMail(record, reward);
				reply.Add("RetCode", "200");
				reply.Add("rewardItem", coupon[1]);
				reply.Add("itemAmount", amount);
			});
		}
	}
}

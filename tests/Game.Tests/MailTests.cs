extern alias server;
using System;
using UnityEngine;
using Xunit;

// Mail job: the mailbox opened by the lobby's mail button, one mail received by its row's receive
// button and the rest by the receive-all button, against the servers stand-in. The window's and
// the rows' prefabs are not here: the window is the object its prefab holds (without the list's
// grid, which only places the rows), a row the object the list makes for a mail.
[Collection("Engine")]
public class MailTests
{
	static server::GameServer.Mail Mail(string type, int amount)
	{
		server::GameServer.Mail mail = new server::GameServer.Mail();
		mail.SenderId = "valvoto_admin";
		mail.SendTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		mail.Type = type;
		mail.Amount = amount;
		mail.MsgType = "0";
		mail.Text = "none";
		return mail;
	}

	static T Part<T>(GameObject parent, string name) where T : Component
	{
		GameObject part = new GameObject(name);
		part.transform.parent = parent.transform;
		return part.AddComponent<T>();
	}

	/// <summary>Signs in with these mails in the box and opens the mailbox from the lobby.</summary>
	public static MailUI OpenMailbox(GameWorld world, params server::GameServer.Mail[] mails)
	{
		ShopTests.SignIn(world, 1000, 0, record =>
		{
			record.Mails.Clear();
			record.Mails.AddRange(mails);
		});
		MainUI mainUI = GameManager.Instance.MainUI;
		GameObject mailObject = new GameObject("MailUI");
		mailObject.SetActive(false);
		mailObject.transform.parent = mainUI.transform;
		MailUI mailUI = mailObject.AddComponent<MailUI>();
		mailUI.Title = Part<UILabel>(mailObject, "Title");
		mailUI.ReceiveAllButton = Part<UIButton>(mailObject, "ReceiveAllButton");
		mailUI.ReceiveAllButtonSprite = Part<UISprite>(mailObject, "ReceiveAllButtonSprite");
		mainUI.MailUI = mailUI;
		mainUI.LobbyUI.gameObject.SendMessage("PushMailButton");
		Assert.True(world.RunUntil(() => !mailUI.getMSGProcessing, 5), "the mail list was not set up");
		return mailUI;
	}

	[Fact]
	public void MailsAreListedReceivedOneByOneAndAllAtOnce()
	{
		using (GameWorld world = new GameWorld())
		{
			// Shield (4000100) x2, and 500 gold.
			MailUI mailUI = OpenMailbox(world, Mail("4000100", 2), Mail("Gold", 500));
			Assert.Equal(2, DataTable.Instance.m_MsgData.Count);
			Assert.Equal("hangar_btn_blue_n3", mailUI.ReceiveAllButtonSprite.spriteName);

			MailListViewItem row = new GameObject("MailListViewItem").AddComponent<MailListViewItem>();
			row.m_msgdata = DataTable.Instance.m_MsgData.Find(m => m.type == "Gold");
			row.ReceiveIndividualGift();
			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.Money == 1500 && DataTable.Instance.m_MsgData.Count == 1 && !mailUI.getMSGProcessing, 10), "the gold mail was not received");
			Assert.Equal("4000100", DataTable.Instance.m_MsgData[0].type);
			Assert.False(PlayerInfomation.Instance.Inven.ContainsKey(4000100));

			mailUI.ReceiveAllMail();
			Assert.True(world.RunUntil(() => DataTable.Instance.m_MsgData.Count == 0 && !mailUI.getMSGProcessing, 10), "the mails were not all received");
			Assert.Equal(2, PlayerInfomation.Instance.Inven[4000100].Amount);
			Assert.Empty(ShopTests.Record(world).Mails);
			Assert.Equal("hangar_btn_gray_n3", mailUI.ReceiveAllButtonSprite.spriteName);
		}
	}

	[Fact]
	public void EmptyMailboxShowsItsEmptyStateAndReceivesNothing()
	{
		using (GameWorld world = new GameWorld())
		{
			MailUI mailUI = OpenMailbox(world);
			Assert.Empty(DataTable.Instance.m_MsgData);
			Assert.Equal("hangar_btn_gray_n3", mailUI.ReceiveAllButtonSprite.spriteName);

			// The receive-all button of an empty box sends nothing.
			mailUI.ReceiveAllMail();
			Assert.False(mailUI.getMSGProcessing, "a receive request went for an empty box");
			Assert.Equal(1000, PlayerInfomation.Instance.Money);
		}
	}
}

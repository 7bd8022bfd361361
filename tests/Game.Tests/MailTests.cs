extern alias server;
using System;
using Xunit;

// Mail job: the mailbox opened by the lobby's mail button, one mail received by its row's receive
// button and the rest by the receive-all button, against the servers stand-in, through the views
// that the host registers and what the screen shows.
[Collection("Engine")]
public class MailTests
{
	public static server::GameServer.Mail Mail(string type, int amount)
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

	/// <summary>Signs in with these mails in the box and opens the mailbox by the lobby's mail button.</summary>
	public static MailUI OpenMailbox(GameWorld world, params server::GameServer.Mail[] mails)
	{
		ShopTests.SignIn(world, 1000, 0, record =>
		{
			record.Mails.Clear();
			record.Mails.AddRange(mails);
		});
		Program.Handle("send LobbyUI PushMailButton");
		MainUI mainUI = GameManager.Instance.MainUI;
		// The list is set up, a row a frame, once the server's answer is in.
		Assert.True(world.RunUntil(() => mainUI.MailUI != null && mainUI.MailUI.ListViewGridUI.transform.childCount == mails.Length && !mainUI.MailUI.getMSGProcessing, 5), "the mail list was not set up");
		return mainUI.MailUI;
	}

	[Fact]
	public void MailsAreListedReceivedOneByOneAndAllAtOnce()
	{
		using (GameWorld world = new GameWorld())
		{
			// 500 gold, and Shield (4000100) x2.
			MailUI mailUI = OpenMailbox(world, Mail("Gold", 500), Mail("4000100", 2));
			Assert.Equal(2, DataTable.Instance.m_MsgData.Count);
			Assert.Equal("hangar_btn_blue_n3", mailUI.ReceiveAllButtonSprite.spriteName);

			string screen = Views.Screen();
			Assert.Contains("MailListViewItem(Clone)] label ItemAmount: x500", screen);
			Assert.Contains("MailListViewItem(Clone)] label ItemAmount: x2", screen);
			// The game team's item mail names its sender and the item (string 13031 formats the name).
			Assert.Contains("MailListViewItem(Clone)] label MainTextLabel: A gift from the game team: Shield", screen);

			// The first row is the gold mail.
			Program.Handle("send MailListViewItem(Clone)/IndividualReceiveButtonUI OnClick");
			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.Money == 1500 && DataTable.Instance.m_MsgData.Count == 1 && !mailUI.getMSGProcessing, 10), "the gold mail was not received");
			Assert.Equal("4000100", DataTable.Instance.m_MsgData[0].type);
			Assert.False(PlayerInfomation.Instance.Inven.ContainsKey(4000100));
			world.RunUntil(() => false, 0.5);
			Assert.Contains("label GoldLabel: 1,500", Views.Screen());

			Program.Handle("send ReceiveAllButton OnClick");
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
			Program.Handle("send ReceiveAllButton OnClick");
			Assert.False(mailUI.getMSGProcessing, "a receive request went for an empty box");
			Assert.Equal(1000, PlayerInfomation.Instance.Money);
		}
	}
}

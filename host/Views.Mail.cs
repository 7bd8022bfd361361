// The mail job's views: the mailbox (MailUI) and its list row (MailListViewItem).
using UnityEngine;

public static partial class Views
{
	static void RegisterMail()
	{
		Prefab("MailUI", typeof(MailUI), script =>
		{
			MailUI mail = (MailUI)script;
			Tap(mail.ReceiveAllButton, mail.gameObject, "ReceiveAllMail");
			Button(mail, "CloseButton", "CloseButton");
		});
		Prefab("MailListViewItem", typeof(MailListViewItem), script =>
		{
			MailListViewItem row = (MailListViewItem)script;
			Tap(row.IndividualReceiveButtonUI, row.gameObject, "ReceiveIndividualGift");
		});
	}
}

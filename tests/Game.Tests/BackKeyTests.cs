using UnityEngine;
using Xunit;

// Back key job: the device's back key (Escape) reaches BackButtonManager from GameManager's frame
// and closes the window that registered last, here the mail window over the login's notice.
[Collection("Engine")]
public class BackKeyTests
{
	[Fact]
	public void BackKeyClosesTheOpenMailWindowOnly()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.Register(world);
			world.Start();
			Assert.True(world.RunUntil(() => NextStart.InLobby() && GameManager.Instance.MainUI.NoticeUI.GameObjectActivity), "no notice in the lobby");
			MainUI mainUI = GameManager.Instance.MainUI;

			// The mail window as its prefab holds it, opened by the lobby's mail button.
			GameObject mailObject = new GameObject("MailUI");
			mailObject.SetActive(false);
			mailObject.transform.parent = mainUI.transform;
			MailUI mailUI = mailObject.AddComponent<MailUI>();
			mailUI.Title = new GameObject("Title").AddComponent<UILabel>();
			mailUI.Title.transform.parent = mailObject.transform;
			mainUI.MailUI = mailUI;
			mainUI.LobbyUI.gameObject.SendMessage("PushMailButton");
			Assert.True(mailObject.activeSelf, "the mail window is not open");
			world.RunUntil(() => false, 0.5);

			Input.PressKey("Escape");
			Assert.True(world.RunUntil(() => mailUI == null, 2), "the back key did not close the mail window");
			Assert.Null(mainUI.MailUI);
			Assert.True(mainUI.NoticeUI.GameObjectActivity, "the notice under it closed too");
			Assert.Equal("LobbyUI", mainUI.CurrentActiveUI);
		}
	}
}

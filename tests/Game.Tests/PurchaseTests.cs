using Xunit;

// Purchase job: a purchase for money, as PurchasePopupUI.BuyItem opens it for an item with
// neither a gold nor a medal price, through the billing stand-in; it ends unpaid.
[Collection("Engine")]
public class PurchaseTests
{
	[Fact]
	public void PurchaseForMoneyEndsUnpaid()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 0, 30);
			GameManager.Instance.MainUI.bShowPopup = false;

			// The Medal pack: CPrice only, MReward 30.
			BillingServiceManager.Instance.BuyItem(4500000, false, -1);
			Assert.True(world.RunUntil(() => !BillingServiceManager.Instance.IsPurchasing() && GameManager.Instance.MainUI.bShowPopup, 10), "no answer");

			Assert.Equal(30, PlayerInfomation.Instance.Medal);
			Assert.False(PlayerInfomation.Instance.Inven.ContainsKey(4500000));
			Assert.Equal(30, ShopTests.Record(world).Medal);
		}
	}
}

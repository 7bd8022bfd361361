using UnityEngine;
using Xunit;

// Purchase job: a medal pack bought for money from the purchase popup that the menu bar's medal
// button opens, confirmed by the popup's OK button, through the billing stand-in; it ends unpaid. The
// gold popup, by the menu bar's gold button, shows its English title and its row's gold.
[Collection("Engine")]
public class PurchaseTests
{
	[Fact]
	public void PurchaseForMoneyEndsUnpaid()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 0, 30);

			Program.Handle("send MenuUI/MedalButton OnClick");
			Assert.True(world.RunUntil(() => GameObject.Find("PurchaseItem1") != null, 5), "no purchase popup");
			// The Medal pack: CPrice only, MReward 30.
			Assert.Contains("PurchaseItem1] label ItemnAmountLabel: 30", Views.Screen());
			Program.Handle("send PurchaseItem1/BuyButton OnClick");
			Assert.True(world.RunUntil(() => GameObject.Find("SmallOkButton") != null, 5), "no confirmation");
			Program.Handle("send SmallOkButton OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("PopupUI] label SmallDesc: Purchase cancelled."), 10), "no answer");

			Assert.False(BillingServiceManager.Instance.IsPurchasing());
			Assert.Equal(30, PlayerInfomation.Instance.Medal);
			Assert.False(PlayerInfomation.Instance.Inven.ContainsKey(4500000));
			Assert.Equal(30, ShopTests.Record(world).Medal);
		}
	}

	[Fact]
	public void GoldPopupShowsItsTitleAndTheRowsGold()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 0, 30);

			Program.Handle("send MenuUI/GoldButton OnClick");
			Assert.True(world.RunUntil(() => GameObject.Find("PurchaseItem1") != null, 5), "no purchase popup");
			string screen = Views.Screen();
			Assert.Contains("label strPopupTItle: Buy gold", screen);
			// Gold x5000: shown by its AOSDisplayType G, the gold its GReward gives.
			Assert.Contains("PurchaseItem1] label ItemnAmountLabel: 5,000", screen);
		}
	}
}

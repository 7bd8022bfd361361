using UnityEngine;
using Xunit;

// Random box job: a box bought from the shop's random box tab by its row's and popup's buttons,
// against the servers stand-in, with a box of one prize; a second one that the medals left can't
// pay for is refused.
[Collection("Engine")]
public class RandomBoxTests
{
	[Fact]
	public void BoxBoughtFromTheShopGivesWhatItDrewAndOneTooDearIsRefused()
	{
		using (GameWorld world = new GameWorld())
		{
			world.Data.RandomBoxes.Clear();
			world.Data.RandomBoxes.Add("1:4000100:2:1");
			ShopTests.SignIn(world, 0, 30);

			// The shop opens on its random boxes; the Supply box: MPrice 20.
			Program.Handle("send LobbyUI/ShopButton OnClick");
			Assert.True(world.RunUntil(() => GameObject.Find("NormalButton") != null, 5), "no box listed");
			Program.Handle("send NormalButton OnClick");
			Assert.True(world.RunUntil(() => GameObject.Find("RandomBoxBuyPopup") != null, 5), "no buy popup");
			Assert.Contains("RandomBoxBuyPopup] label Price_Label: 20", Views.Screen());
			Program.Handle("send BuyButton OnClick");
			Assert.True(world.RunUntil(() => GameObject.Find("SkipButton") != null, 10), "no opening");
			Program.Handle("send SkipButton OnClick");
			Assert.True(world.RunUntil(() => GameObject.Find("goTouchLock") != null, 5), "no result");

			Assert.Contains("RandomOneItem] label ItemDescription:", Views.Screen());
			Assert.Equal(2, PlayerInfomation.Instance.Inven[4000100].Amount);
			Assert.Equal(10, PlayerInfomation.Instance.Medal);
			Program.Handle("send goTouchLock OnClick");

			Program.Handle("send NormalButton OnClick");
			Assert.True(world.RunUntil(() => GameObject.Find("RandomBoxBuyPopup") != null, 5), "no buy popup");
			Program.Handle("send BuyButton OnClick");
			world.RunUntil(() => false, 1);
			Assert.Contains("PopupUI] label SmallDesc: Not enough medals.", Views.Screen());
			Assert.Equal(10, ShopTests.Record(world).Medal);
		}
	}
}

using Xunit;

// Random box job: the open request the box popup's buy button makes (RandomBoxBuyPopup.BuyItem),
// against the servers stand-in, with a box of one prize.
[Collection("Engine")]
public class RandomBoxTests
{
	[Fact]
	public void OpeningBoxGivesWhatItDrew()
	{
		using (GameWorld world = new GameWorld())
		{
			world.Data.RandomBoxes.Clear();
			world.Data.RandomBoxes.Add("1:4000100:2:1");
			ShopTests.SignIn(world, 0, 30);

			// The Supply box: MPrice 20.
			ServerManager.Instance.RandomBoxOpenInfo(4300000, string.Empty, 20);

			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.Inven.ContainsKey(4000100) && PlayerInfomation.Instance.Medal == 10, 10), "nothing drawn");
			Assert.Equal(2, PlayerInfomation.Instance.Inven[4000100].Amount);
			Assert.Equal(10, PlayerInfomation.Instance.Medal);
		}
	}
}

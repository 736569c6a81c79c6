/*
 * Checks that buying the first chest level through StoreManager spends Store_Pays_BaiBaoXiang[0]
 * gold, saves level 1 and makes GetBaoXiangInfo report the level-1 count.
 */
using Xunit;

public class StoreTests
{
	[Fact]
	public void BuyingAChestLevelSavesALevelThatIsReadBack()
	{
		Fresh.Start();
		DataManager data = DataManager.GetInstance();
		data.AddToTatalGoldCount(1000);

		Assert.True(StoreManager.GetInstance().BuyLevel(StoreItemType.BaoXiang, 1));

		Assert.Equal(1000 - AppConfigs.Store_Pays_BaiBaoXiang[0], data.GetTotalGoldCount());
		Assert.Equal(1, data.GetStoreLevel(StoreItemType.BaoXiang));
		int probability, count;
		StoreManager.GetInstance().GetBaoXiangInfo(out probability, out count);
		Assert.Equal(AppConfigs.Store_BaoXiangCount[1], count);
	}
}

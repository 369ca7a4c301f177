using UnityEngine;
using Xunit;

public class StoreTests : SceneTest
{
	[Fact]
	public void TheStoreSellsThreePackagesScaledToTheBiggestPurchaseAndAPaidOneShowsItsReceipt()
	{
		Do("frames 3", "click UIRoot/HUD/StoreButton", "frames 1");
		Assert.Equal("17,500", Text("UIRoot/Windows/Store/Packages/Package1/itemValueLabel"));
		Assert.Equal("$4.99", Text("UIRoot/Windows/Store/Packages/Package3/priceLabel"));

		string failed = null;
		App.Purchases.addPurchaseListener(null, error => failed = error);
		decimal before = App.Player.credits;
		Do("click UIRoot/Windows/Store/Packages/Package1");
		Assert.Equal("unpaid", failed);
		Assert.Equal(before, App.Player.credits);

		Billing.Store.AnswerPaidForTest();
		Do("click UIRoot/Windows/Store/Packages/Package1", "frames 2");
		Assert.Equal(before + 17500, App.Player.credits);
		Assert.Equal("big_two_credits4", App.Player.MaxItemPurchased);
		Do("click UIRoot/Windows/Store/Close", "frames 2");
		Assert.True(Active("UIRoot/Windows/PurchaseComplete"));
		Assert.Equal("+14,000", Text("UIRoot/Windows/PurchaseComplete/amountLabel"));
		Assert.Equal("+17,500", Text("UIRoot/Windows/PurchaseComplete/finalAmountLabel"));
		Do("click UIRoot/Windows/PurchaseComplete/Close");

		// The next offers start after the biggest package bought, capped at the last three.
		Do("click UIRoot/HUD/StoreButton", "frames 1");
		Assert.Equal("60,000", Text("UIRoot/Windows/Store/Packages/Package3/itemValueLabel"));
		Assert.Equal("340,000", Text("UIRoot/Windows/Store/Packages/Package1/itemValueLabel"));
	}

	[Fact]
	public void NoAdsBoughtOrRestoredHidesItsButtonsAndStopsTheAdsForGood()
	{
		Do("frames 3", "click UIRoot/HUD/NoAds");
		Assert.True(Active("UIRoot/HUD/NoAds"));
		Assert.True(AdsWrapper.CanShowAds());

		Billing.Store.AnswerPaidForTest();
		Do("click UIRoot/HUD/NoAds", "frames 1");
		Assert.False(Active("UIRoot/HUD/NoAds"));
		Assert.True(Active("UIRoot/HUD/BuyMore"));
		Assert.False(AdsWrapper.CanShowAds());
		Restart();
		Do("frames 3");
		Assert.False(Active("UIRoot/HUD/NoAds"));
		Assert.False(Active("UIRoot/HUD/RemoveAdsTag"));

		// Lost on this device: the restore button brings it back.
		PlayerPrefs.DeleteKey("player_no_ads");
		PlayerPrefs.Save();
		Restart();
		Do("frames 3", "click UIRoot/HUD/StoreButton", "frames 1");
		Assert.True(Active("UIRoot/HUD/NoAds"));
		Obj("UIRoot/Windows/Store/Restore").SetActive(true);
		Do("click UIRoot/Windows/Store/Restore", "click UIRoot/Windows/Store/Close", "frames 1");
		Assert.False(Active("UIRoot/HUD/NoAds"));
		Assert.Equal(2, PlayerPrefs.GetInt("player_no_ads"));
	}
}

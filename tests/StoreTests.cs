/*
 * Checks the store through the built scene: the three packages on offer and how they shift after a
 * purchase, a refused and then a paid purchase with its grant, purchaser flag and server event,
 * coupons bought through their own package, and the no-ads purchase with its restore.
 * Billing.Store.AnswerPaidForTest is called before each purchase meant to succeed. Without it the
 * purchase listener's error callback receives unpaid and no credits are granted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoreTests : SceneTest
{
	[Fact]
	public void TheStoreSellsThreePackagesScaledToTheBiggestPurchaseAndAPaidOneIsGrantedCountedAndPosted()
	{
		// The currency tracker's last update is set ten minutes back and saved, and Restart loads
		// it into the new run.
		PlayerPrefs.SetString("CurrencyTrackerLastUpdate", DateTime.UtcNow.AddMinutes(-10).ToString());
		PlayerPrefs.Save();
		Restart();
		Do("frames 3", "click UIRoot/HUD/StoreButton", "frames 1");
		Assert.Equal("17,500", Text("UIRoot/Windows/Store/Packages/Package1/itemValueLabel"));
		Assert.Equal("$4.99", Text("UIRoot/Windows/Store/Packages/Package3/priceLabel"));

		string failed = null;
		App.Purchases.addPurchaseListener(null, error => failed = error);
		decimal before = App.Player.credits;
		Do("click UIRoot/Windows/Store/Packages/Package1");
		// Without a paid answer, the error callback registered just above receives unpaid, credits
		// are unchanged and the player is not a purchaser.
		Assert.Equal("unpaid", failed);
		Assert.Equal(before, App.Player.credits);
		Assert.False(AdsWrapper.IsPurchaser());

		Billing.Store.AnswerPaidForTest();
		Do("click UIRoot/Windows/Store/Packages/Package1", "frames 2");
		// The paid click grants 17500 and records big_two_credits4 as the biggest purchase, sets
		// the purchaser flag and stamps today's date. The server then receives exactly one event
		// carrying 17500 under PURCHASE_CREDITS.
		Assert.Equal(before + 17500, App.Player.credits);
		Assert.Equal("big_two_credits4", App.Player.MaxItemPurchased);
		Assert.True(pririto.gameadapter.AdsWrapper.IsPurchaser());
		Assert.Equal(DateTime.UtcNow.Date, App.Player.last_purchase.Date);
		WaitFor(() => server.Events.Count == 1);
		Assert.Equal(17500L, ((IDictionary<string, object>)server.Events[0]["data"])[Events.PURCHASE_CREDITS]);
		Do("click UIRoot/Windows/Store/Close", "frames 2");
		Assert.True(Active("UIRoot/Windows/PurchaseComplete"));
		// The completion window shows two amounts, +14,000 and +17,500, and only the final one
		// matches the credits granted.
		Assert.Equal("+14,000", Text("UIRoot/Windows/PurchaseComplete/amountLabel"));
		Assert.Equal("+17,500", Text("UIRoot/Windows/PurchaseComplete/finalAmountLabel"));
		Do("click UIRoot/Windows/PurchaseComplete/Close");

		// The next offers start after the biggest package bought, capped at the last three.
		Do("click UIRoot/HUD/StoreButton", "frames 1");
		// After big_two_credits4, the offers move up: Package3 shows 60,000 and Package1 shows
		// 340,000.
		Assert.Equal("60,000", Text("UIRoot/Windows/Store/Packages/Package3/itemValueLabel"));
		Assert.Equal("340,000", Text("UIRoot/Windows/Store/Packages/Package1/itemValueLabel"));

		// A coupon is bought through its own package and leaves the player once redeemed.
		Coupon coupon = CouponsHandler.Instance.ForceCoupon();
		Assert.Equal("big_two_first_time_coupon1", coupon.PurchaseId);
		Billing.Store.AnswerPaidForTest();
		CouponsHandler.Instance.PurchaseCoupon(coupon);
		// The coupon adds 42000 on top of the package's 17500.
		Assert.Equal(before + 17500 + 42000, App.Player.credits);
		Assert.Empty(App.Player.coupons);
		// All three first-time coupons granted: a forced one gives none.
		PlayerPrefs.SetString("ftb_granted3", "first_time_coupon3");
		Assert.Null(CouponsHandler.Instance.ForceCoupon());

		// Every kind of package has its list; the rate is the first package's credits a dollar.
		Assert.Equal(5, BundlesHandler.Instance.GetBundlesCount());
		// The rate is compared as an exact float: 1000 credits over 1.99, about 502.5 credits a
		// dollar.
		Assert.Equal(1000 / 1.99f, PackagesManager.GetAmountPerUnitSpent());
	}

	[Fact]
	public void NoAdsBoughtOrRestoredHidesItsButtonsAndStopsTheAdsForGood()
	{
		Do("frames 3", "click UIRoot/HUD/NoAds");
		// An unpaid click leaves the button shown and ads allowed.
		Assert.True(Active("UIRoot/HUD/NoAds"));
		Assert.True(AdsWrapper.CanShowAds());

		Billing.Store.AnswerPaidForTest();
		Do("click UIRoot/HUD/NoAds", "frames 1");
		// A paid click hides the button, shows BuyMore and stops ads, and after a restart both the
		// button and its tag stay hidden.
		Assert.False(Active("UIRoot/HUD/NoAds"));
		Assert.True(Active("UIRoot/HUD/BuyMore"));
		Assert.False(AdsWrapper.CanShowAds());
		Restart();
		Do("frames 3");
		Assert.False(Active("UIRoot/HUD/NoAds"));
		Assert.False(Active("UIRoot/HUD/RemoveAdsTag"));

		// Lost on this device: a restore brings it back.
		PlayerPrefs.DeleteKey("player_no_ads");
		PlayerPrefs.Save();
		Restart();
		Do("frames 3");
		Assert.True(Active("UIRoot/HUD/NoAds"));
		// The restore, followed by opening and closing the store, hides the button and saves
		// player_no_ads as 2.
		App.Purchases.RestorePreviousPurchases();
		Do("click UIRoot/HUD/StoreButton", "click UIRoot/Windows/Store/Close", "frames 1");
		Assert.False(Active("UIRoot/HUD/NoAds"));
		Assert.Equal(2, PlayerPrefs.GetInt("player_no_ads"));
	}
}

/*
 * Covers side features reached from the HUD: the more-games list and its store links, the
 * cross-promotion window fed by the server, the debug panel and its cheats, hidden AI cards with
 * the feedback overlay and data binding, the avatar carousel with the inventory, and the language
 * picker. Device calls are answered through AndroidJavaObject.Answers. Logged reads back what the
 * game prints, to check the URLs it opens and that no exception was printed.
 */
using System;
using UnityEngine;
using Xunit;

public class ToolsTests : SceneTest
{
	[Fact]
	public void MoreGamesListsTheSisterGamesAndOpensTheirStore()
	{
		// The installed-apps answer is set only around the click that builds the list and is
		// removed in finally, so it cannot stay set if that click fails.
		AndroidJavaObject.Answers["com.pririto.plugins.installedapps.InstalledAppsPlugin.getInstalledApps"] = "com.fenvitia.solitaire";
		try
		{
			Do("frames 3", "click UIRoot/HUD/MoreGamesButton", "frames 2");
		}
		finally
		{
			AndroidJavaObject.Answers.Remove("com.pririto.plugins.installedapps.InstalledAppsPlugin.getInstalledApps");
		}
		// The first entry's button offers to get its game and the fourth entry's offers to play
		// it.
		Assert.Equal("Slots Heaven", Text("UIRoot/Windows/MoreGames/grid/#0/gameName"));
		Assert.Equal("GET IT", Text("UIRoot/Windows/MoreGames/grid/#0/buttonLabel"));
		Assert.Equal("PLAY", Text("UIRoot/Windows/MoreGames/grid/#3/buttonLabel"));
		// Clicking the second entry must log an OpenURL to that game's store page.
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.pririto.heaven.vpoker", Logged("click UIRoot/Windows/MoreGames/grid/#1"));
	}

	[Fact]
	public void TheCrossPromotionLoadsItsAssetFromTheServerAndItsItemOpensItsPage()
	{
		// Opened before the server's campaigns are in, it shows them once a sync brought them.
		WaitFor(() => App.Player.Properties.keys == 25);
		// With no campaigns present, opening and closing the window must print no exception.
		StoreConfig.otherCampaigns = new System.Collections.Generic.Dictionary<string, object>();
		Assert.DoesNotContain("Exception", Logged("click UIRoot/HUD/CrossPromoButton", "click UIRoot/Windows/CrossPromo/Close"));
		// A pause and resume comes first, and then the test waits until promotions appear in
		// otherCampaigns before opening the window again.
		Do("pause", "resume");
		WaitFor(() => StoreConfig.otherCampaigns.ContainsKey("promotions"));
		Do("click UIRoot/HUD/CrossPromoButton");
		WaitFor(() => Active("UIRoot/Windows/CrossPromo/grid/CrosspromoItem(Clone)"));
		Assert.Equal("Solitaire", Text("UIRoot/Windows/CrossPromo/grid/CrosspromoItem(Clone)/label"));
		Assert.NotNull(Obj("UIRoot/Windows/CrossPromo/grid/CrosspromoItem(Clone)/uiTexture").GetComponent<UITexture>().mainTexture);
		// The item shows its label and a loaded texture. Clicking it logs its store URL and closes
		// the window.
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.fenvitia.solitaire", Logged("click UIRoot/Windows/CrossPromo/grid/CrosspromoItem(Clone)"));
		Assert.False(Active("UIRoot/Windows/CrossPromo"));
	}

	[Fact]
	public void TheDebugPanelStaysClosedOffTheListAndItsCheatsWorkOnceOpened()
	{
		Do("frames 3");
		// With no device check passed, both debug entries stay inactive.
		Assert.False(Active("UIRoot/HUD/DebugTrigger"));
		Assert.False(Active("UIRoot/HUD/DebugSwipe"));

		// Behind the device check: the panel opened by hand.
		Obj("UIRoot/HUD/DebugTrigger").SetActive(true);
		Obj("UIRoot/HUD/DebugTrigger/DebugPanel").SetActive(true);
		Do("frames 2");
		decimal credits = App.Player.credits;
		// Quoted commands find a button by its label text.
		Do("click \"+1000 Credits\"", "frames 2");
		Assert.Equal(credits + 1000, App.Player.credits);
		Assert.Equal((credits + 1000).ToString(), Text("Table/GameController/couponCreditsLabel"));
		for (int i = 0; i < 4; i++) Do("click \"+ 500 Exp\"");
		// Four clicks of +500 Exp bring the player to level 2.
		Assert.Equal(2, App.Player.level);
		int coupons = App.Player.coupons.Count;
		Do("click UIRoot/HUD/DebugTrigger/DebugPanel/couponCheater");
		Assert.Equal(coupons + 1, App.Player.coupons.Count);
		Assert.Equal((coupons + 1).ToString(), Text("UIRoot/HUD/Coupons/amountLabel"));

		Assert.False(AdsWrapper.AdsHacked());
		// With a total purchase of 5, ads are off. Force turns them on and Restore turns them off
		// again.
		App.Player.TotalPurchase = 5f;
		Assert.False(AdsWrapper.CanShowAds());
		Do("click \"Force ads to show\"", "frames 1");
		Assert.True(AdsWrapper.CanShowAds());
		Do("click \"Restore ads logic\"", "frames 1");
		Assert.False(AdsWrapper.CanShowAds());

		// The two debug windows draw GUI lines that include the audit header and a line with the
		// player id.
		Do("click \"Debug Events\"", "frames 1", "click \"Debug Backend (Big 2 App)\"", "frames 2");
		Assert.Contains("Audit Tracking Events:", Step.GuiLines);
		Assert.Contains(Step.GuiLines, l => l.StartsWith("-- Player Id: " + App.Player.id));
	}

	[Fact]
	public void TheAiSeatsHideTheirCardsUntilTheHandEndsAndTheFeedbackAndBindingShow()
	{
		Do("frames 3", "click Table/GameController/dealButton", "wait 2");
		PlayerAI ai = Obj("Table/playerAI1HandParent").GetComponent<PlayerAI>();
		// After a deal, every card of the first AI seat stays face down.
		Assert.All(ai.getHand().cards, card => Assert.False(card.flipped));

		FeedbackOverlay overlay = Obj("UIRoot/FeedbackOverlay").GetComponent<FeedbackOverlay>();
		overlay.showMessage("You won", "+500", true, false, false);
		Assert.Equal("+500", Text("UIRoot/FeedbackOverlay/amountLabel"));
		// showMessage sets the amount label and queues the redeem-hand window.
		Assert.Contains("redeemHandGameobject", AbstractWindowsManager.Instance.DebugGetQueuedWindowsList());
		Assert.Equal(App.Player.level.ToString(), UIDataBinding.BindData(DefaultDataType.PLAYER_LEVEL));
		// With a total purchase of 4.99, the EMAIL binding gives the support address checked here.
		App.Player.TotalPurchase = 4.99f;
		Assert.Equal("support@bigtwo.example", UIDataBinding.BindData(DefaultDataType.EMAIL));
	}

	[Fact]
	public void TheCarouselArrowTurnsTheCarouselAndTheInventoryEquipsAnItemInItsSlot()
	{
		Do("click UIRoot/HUD/PlayerIcon");
		string log = Logged("click UIRoot/Windows/AvatarSelection/ArrowLeft", "click UIRoot/Inventory", "frames 1");
		// The left arrow logs a torque of 100 about the y axis. Opening the inventory must print
		// no exception and shows Sword in its slot.
		Assert.Contains("AddRelativeTorque (0.0, 100.0, 0.0)", log);
		Assert.DoesNotContain("Exception", log);
		Assert.Equal("Sword", Text("UIRoot/Inventory/Slot/label"));
	}

	[Fact]
	public void TheLanguagePickerListsEnglish()
	{
		Do("frames 3", "click UIRoot/HUD/SettingsButton", "frames 2");
		// In the settings window the English toggle must be on.
		Assert.True(Obj("UIRoot/Windows/Settings/Languages/English").GetComponent<UIToggle>().value);
	}
}

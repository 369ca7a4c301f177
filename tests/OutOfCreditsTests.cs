using System;
using UnityEngine;
using Xunit;

public class OutOfCreditsTests : SceneTest
{
	/// <summary>A deal the player cannot pay starts the flow.</summary>
	void RunOut()
	{
		Do("frames 3");
		App.Player.credits = 10;
		Do("click Table/GameController/dealButton", "frames 2");
	}

	[Fact]
	public void ANonBuyerSeesTheMessageTheStoreTheVideoAndAFacebookConnectThatPaysOnce()
	{
		RunOut();
		Assert.Equal(10, App.Player.credits);
		Assert.Equal("You're out of credits!", Text("UIRoot/Windows/OutOfCreditsMessage/header"));
		Do("wait 5");
		Assert.False(Active("UIRoot/Windows/OutOfCreditsMessage"));
		Assert.True(Active("UIRoot/Windows/Store"));
		Do("click UIRoot/Windows/Store/Close", "frames 2");
		Assert.True(Active("UIRoot/Windows/WatchVideosPopup"));
		// Opened for OutOfCredits and closed with no video watched: the interstitial comes.
		Assert.Contains("interstitial at EXTERNAL_FEATURE", Logged("click UIRoot/Windows/WatchVideosPopup/closeButton", "frames 2"));

		Assert.Equal("+500", Text("UIRoot/Windows/FacebookLogin/creditsAmountLabel"));
		Do("click UIRoot/Windows/FacebookLogin/Connect", "frames 2");
		Assert.True(FB.IsLoggedIn);
		Do("click UIRoot/Windows/FacebookLoginReceipt/Collect", "frames 2");
		Assert.Equal(510, App.Player.credits);
		WaitFor(() => Text("UIRoot/HUD/creditsLabel") == "510");
		Assert.False(Active("UIRoot/Windows/FacebookLoginReceipt"));
		Assert.Equal(1, PlayerPrefs.GetInt("facebook_has_connected"));
	}

	[Fact]
	public void TheConnectOfferShowsThreeTimesAndAClosedOneOrAnUnreachableServerPaysNothing()
	{
		for (int i = 1; i <= 3; i++)
		{
			App.Player.JustOOC = true;
			OOCFlow.Show();
			Assert.Equal(i, PlayerPrefs.GetInt("facebook_connect_shown"));
		}
		App.Player.JustOOC = true;
		OOCFlow.Show();
		Assert.Equal(3, PlayerPrefs.GetInt("facebook_connect_shown"));
		Assert.Equal(1, PlayerPrefs.GetInt("viral_invited"));

		// Closing the offer goes on with the ad; no credits.
		decimal before = App.Player.credits;
		ConnectionlessPopupManager.GetWindow<FacebookLoginPopup>().SendMessage("Close");
		Assert.Equal(before, App.Player.credits);

		// Without the server the connect gives its show back and says so.
		server.Stop();
		OOCFlow.Instance.DoConnect();
		Assert.Equal(2, PlayerPrefs.GetInt("facebook_connect_shown"));
		Assert.Contains("NoInternetConnectionMessage", AbstractWindowsManager.Instance.DebugGetQueuedWindowsList());
		Assert.Equal(before, App.Player.credits);
	}

	[Fact]
	public void ABuyerHoldingACouponIsOfferedItAndAWhaleGetsTheRewardEveryTenthTime()
	{
		Do("frames 3");
		App.Player.TotalPurchase = 5f;
		App.Player.MaxItemPurchased = "big_two_credits2";
		Coupon coupon = CouponsHandler.Instance.ForceCoupon();
		Assert.Equal(OOCFlow.NonWhaleFlow, OOCFlow.FlowToShow());
		// The coupon replaces the store.
		RunOut();
		Do("wait 5", "frames 2");
		Assert.True(Active("UIRoot/Windows/BonusCollect"));
		Assert.DoesNotContain("Store", AbstractWindowsManager.Instance.DebugGetQueuedWindowsList());
		Assert.Equal("42,000", Text("UIRoot/Windows/BonusCollect/amountLabel"));
		decimal before = App.Player.credits;
		Billing.Store.AnswerPaidForTest();
		Do("click UIRoot/Windows/BonusCollect/Collect");
		Assert.Equal(before + 42000, App.Player.credits);
		Assert.DoesNotContain(coupon, App.Player.coupons);

		// A whale on a tenth time: the reward, then "Want more credits?" and the store, once.
		App.Player.TotalPurchase = 100f;
		PlayerPrefs.SetInt("times_ooc", 19);
		RunOut();
		before = App.Player.credits;
		Do("wait 5", "frames 2");
		Assert.Equal("+1000", Text("UIRoot/Windows/OOCWhaleReward/creditsLabel"));
		Assert.DoesNotContain("Store", AbstractWindowsManager.Instance.DebugGetQueuedWindowsList());
		Do("click UIRoot/Windows/OOCWhaleReward/Collect", "wait 1");
		Assert.Equal(before + 1000, App.Player.credits);
		Assert.True(Active("UIRoot/Windows/OutOfCreditsMessage"));
		Assert.Equal("Want more credits?", Text("UIRoot/Windows/OutOfCreditsMessage/header"));
		Do("wait 5");
		Assert.True(Active("UIRoot/Windows/Store"));
		Do("click UIRoot/Windows/Store/Close", "frames 2");
		Assert.Equal("None", AbstractWindowsManager.Instance.DebugGetCurrentWindowName());

		// The whale flow comes the first time and every tenth.
		PlayerPrefs.DeleteKey("times_ooc");
		App.Player.JustOOC = true;
		Assert.Equal(OOCFlow.WhaleFlow, OOCFlow.FlowToShow());
		for (int i = 1; i < 9; i++)
			Assert.Equal(OOCFlow.NonWhaleFlow, OOCFlow.FlowToShow());
		// The end of a flow sets the count where the next one is the tenth.
		OOCFlow.Instance.SendMessage("BreakAllFlow");
		Assert.Equal(OOCFlow.WhaleFlow, OOCFlow.FlowToShow());
	}

	[Fact]
	public void AConnectedPlayerIsAskedToInviteAndTheShareDialogOpensOnTheDevice()
	{
		Do("frames 3");
		PlayerPrefs.SetInt("facebook_has_connected", 1);
		App.Player.JustOOC = true;
		OOCFlow.Show();
		// No video offer is ready: the button goes disabled, and a close after it shows no ad.
		Do("wait 5", "frames 2", "click UIRoot/Windows/WatchVideosPopup/videoButton_enabled");
		Assert.True(Active("UIRoot/Windows/WatchVideosPopup/videoButton_disabled"));
		Assert.DoesNotContain("interstitial", Logged("click UIRoot/Windows/WatchVideosPopup/closeButton", "frames 2"));
		decimal before = App.Player.credits;
		Assert.True(Active("UIRoot/Windows/FacebookInvite"));
		Do("click UIRoot/Windows/FacebookInvite/Invite");
		Assert.Equal(before + 500, App.Player.credits);

		ShareViralPopup.Mode = "pinterest";
		Do("send Managers/WindowsManager AddToQueue UIRoot/Windows/ShareViral", "frames 2");
		Assert.False(Active("UIRoot/Windows/ShareViral"));
		ShareViralPopup.Mode = "facebook";
		Do("send Managers/WindowsManager AddToQueue UIRoot/Windows/ShareViral", "frames 2");
		Assert.True(Active("UIRoot/Windows/ShareViral/FacebookButton"));
		// An image that arrives after the popup started shows in it.
		ShareViralPopup popup = Obj("UIRoot/Windows/ShareViral").GetComponent<ShareViralPopup>();
		Texture2D image = new Texture2D(1, 1);
		popup.onImageLoaded(image);
		Assert.Same(image, popup.texture.mainTexture);
		Assert.Contains("FacebookPlugin.shareDialog", Logged("click UIRoot/Windows/ShareViral/FacebookButton"));
		Assert.False(Active("UIRoot/Windows/ShareViral"));
		ShareViralPopup.Mode = "pinterest";
	}
}

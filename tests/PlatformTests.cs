/*
 * Checks the game's edges to the device and outside services in the running scene: interstitial
 * ads and their switches, deeplink gifts, the knobs' update prompt, the notification switches in
 * Settings, Google Play sign-in and achievements, and the native plugin calls. Most checks read
 * what Logged captures while an action runs, because the plugin calls write their names and
 * arguments to the log.
 */
using System;
using System.Collections.Generic;
using System.Text;
using pririto.plugins;
using UnityEngine;
using Xunit;

public class PlatformTests : SceneTest
{
	/// <summary>
	/// Deeplink payloads are base64 of UTF-8 JSON, the form the deeplink command takes.
	/// </summary>
	static string Base64(string json) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(json)); }

	[Fact]
	public void AdsShowAtStartAndEveryTwentyHandsUntilThePlayerBuys()
	{
		// The boot alone requests the prestitial and schedules the daily reminder.
		string boot = Logged(() => Restart());
		Assert.Contains("interstitial at prestitial requested", boot);
		Assert.Contains("LocalNotificationsPlugin.postNotification(DAILY_REMINDER, ", boot);
		// Nineteen in-game calls show nothing; the twentieth shows the interstitial.
		for (int i = 1; i < 20; i++)
			Assert.DoesNotContain("interstitial", Logged(() => AdsWrapper.ShowIngameInterstitial()));
		Assert.Contains("interstitial at ingame", Logged(() => AdsWrapper.ShowIngameInterstitial()));

		// A paid purchase turns ads off, so a pause and resume shows none.
		Billing.Store.AnswerPaidForTest();
		App.Purchases.Purchase("big_two_credits1");
		Assert.DoesNotContain("interstitial", Logged("pause", "resume"));
		// ForceAdsToShow and ForceApplovinOnly override the ad state for this check; the two
		// Restore calls at the end put back the normal logic.
		AdsWrapper.ForceAdsToShow();
		Assert.True(AdsWrapper.InterstitialAdsEnabled());
		AdsWrapper.ForceApplovinOnly();
		Assert.Contains("AppLovin: interstitial at OOCFLOW", Logged(() => AdsWrapper.ShowInterstitial(InterstitialContext.OOCFLOW)));
		AdsWrapper.RestoreApplovinLogic();
		AdsWrapper.RestoreAdsLogic();
	}

	[Fact]
	public void ADeeplinkGiftIsGivenOnceAndRefusedUsedExpiredMalformedOrTooNew()
	{
		Do("frames 3");
		decimal credits = App.Player.credits;
		int keys = App.Player.Properties.keys;
		// The onetimekey k1 lets this gift pay once, 1000 credits and 3 keys; using it a second
		// time pays nothing.
		string gift = Base64("{\"credits\":1000,\"keys\":3,\"onetimekey\":\"k1\"}");
		Do("deeplink " + gift);
		Assert.Equal(credits + 1000, App.Player.credits);
		Assert.Equal(keys + 3, App.Player.Properties.keys);
		Do("deeplink " + gift);
		Assert.Equal(credits + 1000, App.Player.credits);

		// A gift whose expires, in Unix seconds, is a day past pays nothing, and a string that is
		// not base64 only logs a FormatException.
		long past = DateTimeOffset.UtcNow.AddDays(-1).ToUnixTimeSeconds();
		Do("deeplink " + Base64("{\"credits\":50,\"expires\":" + past + "}"));
		Assert.Contains("FormatException", Logged("deeplink xx!!"));
		Assert.Equal(credits + 1000, App.Player.credits);

		// A promo field starts that sale and opens the Offer window.
		Do("deeplink " + Base64("{\"promo\":\"weekend\"}"), "frames 2");
		Assert.Equal("weekend", SaleWindowManager.Instance.CurrentSale);
		Assert.True(Active("UIRoot/Windows/Offer"));
		Do("click UIRoot/Windows/Offer/Close", "frames 1");

		// A gift asking for version 3 is not paid; the update prompt opens instead, and its button
		// opens the store page.
		Do("deeplink " + Base64("{\"credits\":50,\"v\":3}"), "frames 1");
		Assert.Equal(credits + 1000, App.Player.credits);
		Assert.True(Active("UIRoot/Windows/UpdateAppPrompt"));
		Assert.Contains("OpenURL market://details?id=com.pririto.bigtwo", Logged("click UIRoot/Windows/UpdateAppPrompt/clickButton"));
		Assert.False(Active("UIRoot/Windows/UpdateAppPrompt"));
	}

	[Fact]
	public void TheKnobsUpdatePromptOpensWhenItNamesANewerVersion()
	{
		Do("frames 3");
		// Version 3 is newer than the app and force true hides Close; the prompt is checked again
		// on resume.
		Dictionary<string, object> config = new Dictionary<string, object> { { "version", 3L }, { "android_url", "market://new" }, { "message", "Update now" }, { "force", true } };
		App.Storage.getKnobs().getData()["update_prompt"] = config;
		Do("pause", "resume");
		WaitFor(() => Active("UIRoot/Windows/UpdateAppPrompt"));
		Assert.Equal("Update now", Text("UIRoot/Windows/UpdateAppPrompt/message"));
		Assert.False(Active("UIRoot/Windows/UpdateAppPrompt/Close"));
	}

	[Fact]
	public void TheNotificationSwitchesAreKeptAndAllSwitchesEveryType()
	{
		Do("frames 3", "click UIRoot/HUD/SettingsButton", "frames 2");
		// Seven notification rows. Row #1 is Bonus Credits; pressing it turns that type off, and
		// the off state holds across the restart.
		Assert.Equal(7, Obj("UIRoot/Windows/Settings/grid").transform.childCount);
		Assert.Equal("Bonus Credits", Text("UIRoot/Windows/Settings/grid/#1/name"));
		Do("send UIRoot/Windows/Settings/grid/#1 OnPress");
		Assert.False(LocalNotificationsPlugin.IsNotificationEnabled(NotificationType.BONUS_CREDITS));
		Assert.False(Active("UIRoot/Windows/Settings/grid/#1/light"));
		Restart();
		Do("frames 3", "click UIRoot/HUD/SettingsButton", "frames 2");
		Assert.Equal(0f, Obj("UIRoot/Windows/Settings/grid/#1/slider").GetComponent<UISlider>().value);
		Do("send UIRoot/Windows/Settings/grid/#1 OnPress");
		Assert.True(LocalNotificationsPlugin.IsNotificationEnabled(NotificationType.BONUS_CREDITS));

		// Row #0 switches every type: off turns EGG_HATCH off and drags row #3's slider to 0, and
		// posting a disabled type logs nothing. Pressing it again turns the types back on.
		Do("send UIRoot/Windows/Settings/grid/#0 OnPress");
		Assert.False(LocalNotificationsPlugin.IsNotificationEnabled(NotificationType.EGG_HATCH));
		Assert.Equal(0f, Obj("UIRoot/Windows/Settings/grid/#3/slider").GetComponent<UISlider>().value);
		Assert.DoesNotContain("postNotification", Logged(() => LocalNotificationsPlugin.PostNotification(NotificationType.BONUS_CREDITS, DateTime.UtcNow)));
		Do("send UIRoot/Windows/Settings/grid/#0 OnPress");
		Assert.True(LocalNotificationsPlugin.IsNotificationEnabled(NotificationType.COUPON_EXPIRATION));
	}

	[Fact]
	public void GooglePlaySignsInOnceAskedAndSilentlyAfterAndTakesTheAchievements()
	{
		Do("frames 3");
		string unlock = "achievement " + AchievementsManager.BIG_TWO_PLAY_TEN_HANDS + " 100";
		// No unlock reaches Google Play before a sign-in.
		Assert.DoesNotContain(unlock, Logged(() => AchievementsManager.UnlockAchievement(AchievementsManager.BIG_TWO_PLAY_TEN_HANDS)));
		// Showing the achievements asks for the sign-in and records google_play_auth = 1. After a
		// sign-out and a restart, that flag brings a silent sign-in, so the unlock and the score
		// post reach the service.
		GameServicesPlugin.DisplayAchievements();
		Assert.Equal(1, PlayerPrefs.GetInt("google_play_auth"));
		GameServicesPlugin.SignOut();
		PlayerPrefs.Save();
		Restart();
		Assert.Contains(unlock, Logged(() => AchievementsManager.UnlockAchievement(AchievementsManager.BIG_TWO_PLAY_TEN_HANDS)));
		Assert.Contains("score 1234 on weekly", Logged(() => GameServicesPlugin.PostLeaderboardScore(1234, "weekly")));
	}

	[Fact]
	public void EachNativePluginCallReachesTheDeviceWithItsArguments()
	{
		// Each call below must show up in the log with its arguments as passed, and the error
		// popup must show its message.
		Do("frames 3");
		string log = Logged(() => {
			WebviewPlugin.OpenWebview("http://127.0.0.1/help");
			GooglePlusOnePlugin.Show("http://127.0.0.1/plus");
			new Helpshiftandroid.HSLog().d("tag", "message");
			PinterestPlugin.PinIt("http://127.0.0.1/r", "http://127.0.0.1/i", "text");
			GameCirclePlugin.UnlockAchievement("a1");
			ErrorPopup.ShowErrorPopup("Title", "Oops");
		});
		Assert.Contains("openWebview(http://127.0.0.1/help)", log);
		Assert.Contains("GooglePlusOnePlugin.instance.show(http://127.0.0.1/plus)", log);
		Assert.Contains("com.helpshift.Log.d(tag, message)", log);
		Assert.Contains("PinterestPlugin.pinIt(http://127.0.0.1/r, http://127.0.0.1/i, text)", log);
		Assert.Contains("GameCircle.UnlockAchievement( a1 )", log);
		Assert.Equal("Oops", Text("UIRoot/Windows/ErrorPopup/messageLabel"));
	}
}

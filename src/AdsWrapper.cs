using UnityEngine;

/// <summary>
/// The ads front: who may see ads, the prestitial at start and resume, interstitials in the
/// out-of-credits flow and every so many finished hands, and video rewards. Ads go to Chartboost
/// unless the debug switches force AppLovin; they can also force ads on. Also
/// reached as pririto.gameadapter.AdsWrapper.
/// </summary>
public class AdsWrapper
{
	public static bool initialized;
	public static int videoRewardsCount;
	// Finished hands between two in-game interstitials (the tracking component sets it).
	public static int gamesToShowAds;

	private static int _handsSinceAd;
	private static bool _adsForced;
	private static bool _chartboostOnly;
	private static bool _applovinOnly;

	public static void Init()
	{
		initialized = true;
		_handsSinceAd = 0;
	}

	/// <summary>A player who ever bought something.</summary>
	public static bool IsPurchaser()
	{
		return App.Player != null && App.Player.TotalPurchase > 0f;
	}

	/// <summary>No ads for a purchaser nor after the no-ads upgrade, unless forced.</summary>
	public static bool CanShowAds()
	{
		return _adsForced || (!IsPurchaser() && PlayerPrefs.GetInt("player_no_ads", 0) == 0);
	}

	public static bool InterstitialAdsEnabled()
	{
		return CanShowAds();
	}

	public static bool VideoRewardsAvailable()
	{
		return SponsorPayPlugin.OffersAvailable;
	}

	/// <summary>After a server sync: whether the player may see ads can have changed.</summary>
	public static void Update()
	{
		Debug.Log("AdsWrapper: ads " + (CanShowAds() ? "on" : "off"));
	}

	public static void ShowPrestitial()
	{
		Show("prestitial");
	}

	public static void ShowInterstitial(InterstitialContext context)
	{
		Show(context.ToString());
	}

	public static void ShowIngameInterstitial()
	{
		if (gamesToShowAds <= 0 || ++_handsSinceAd < gamesToShowAds)
			return;
		_handsSinceAd = 0;
		Show("ingame");
	}

	/// <summary>The video closes at once on the stand-in networks; its reward is counted.</summary>
	public static void ShowVideoRewards()
	{
		if (!VideoRewardsAvailable())
			return;
		videoRewardsCount++;
		NotificationCenter.DefaultCenter.PostNotification(null, "OnVideoFinished");
	}

	private static void Show(string location)
	{
		if (!initialized || !CanShowAds())
			return;
		if (_applovinOnly)
			AppLovinWrapper.ShowInterstitial(location, () => { });
		else
			ChartboostPlugin.ShowInterstitial(location, () => { });
	}

	public static bool AdsHacked() { return _adsForced; }
	public static void ForceAdsToShow() { _adsForced = true; }
	public static void RestoreAdsLogic() { _adsForced = false; }
	public static bool ChartboostForced() { return _chartboostOnly; }
	public static void ForceChartboostOnly() { _chartboostOnly = true; _applovinOnly = false; }
	public static void RestoreChartboostLogic() { _chartboostOnly = false; }
	public static bool ApplovinForced() { return _applovinOnly; }
	public static void ForceApplovinOnly() { _applovinOnly = true; _chartboostOnly = false; }
	public static void RestoreApplovinLogic() { _applovinOnly = false; }
}

namespace pririto.gameadapter
{
	public class AdsWrapper : global::AdsWrapper
	{
	}
}

using UnityEngine;

/// <summary>
/// The ads front: who may see ads and the in-game interstitial. Also reached as
/// pririto.gameadapter.AdsWrapper.
/// </summary>
public class AdsWrapper
{
	/// <summary>A player who ever bought something.</summary>
	public static bool IsPurchaser()
	{
		return App.Player != null && App.Player.TotalPurchase > 0f;
	}

	/// <summary>No ads for a purchaser nor after the no-ads upgrade.</summary>
	public static bool CanShowAds()
	{
		return !IsPurchaser() && PlayerPrefs.GetInt("player_no_ads", 0) == 0;
	}

	public static bool InterstitialAdsEnabled()
	{
		return CanShowAds();
	}

	public static void ShowIngameInterstitial()
	{
		if (!CanShowAds())
			return;
		Debug.Log("AdsWrapper: in-game interstitial");
	}
}

namespace pririto.gameadapter
{
	public class AdsWrapper : global::AdsWrapper
	{
	}
}

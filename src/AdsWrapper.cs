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

	public static void ShowIngameInterstitial()
	{
		if (IsPurchaser())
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

// Stand-ins for the ad networks' SDKs (Chartboost, AppLovin) and the video-offers SDK (SponsorPay):
// a request is logged, nothing is shown and the ad reports closed at once. SponsorPay has no offer
// cached, and a download subscription answers that none is ready.
using System;
using UnityEngine;

public class ChartboostPlugin
{
	public ChartboostPlugin(string appId, string appSignature)
	{
		Debug.Log("Chartboost: started for " + appId);
	}

	public static void ShowInterstitial(string location, Action onClosed)
	{
		Debug.Log("Chartboost: interstitial at " + location + " requested, closed");
		onClosed();
	}
}

public static class AppLovinWrapper
{
	public static void Init(string gameObjectName)
	{
		Debug.Log("AppLovin: started, callbacks to " + gameObjectName);
	}

	public static void ShowInterstitial(string location, Action onClosed)
	{
		Debug.Log("AppLovin: interstitial at " + location + " requested, closed");
		onClosed();
	}
}

public class SponsorPayPlugin
{
	public static readonly SponsorPayPlugin Instance = new SponsorPayPlugin();

	public static bool OffersAvailable { get { return false; } }

	public void SubscribeToDownload(Action<bool> onDownloaded)
	{
		Debug.Log("SponsorPay: no video offer ready");
		onDownloaded(false);
	}
}

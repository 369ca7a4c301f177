/// <summary>Where an interstitial ad was asked for.</summary>
public enum InterstitialContext
{
	EXTERNAL_FEATURE,
	OOCFLOW
}

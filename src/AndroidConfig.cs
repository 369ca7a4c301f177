/*
 * Extends ProductConfig with Android settings: a game code, loading-dialog texts, support link and
 * text, store purchase keys and a leaderboard id. Being [System.Serializable], it is edited and
 * saved as part of whatever object holds it.
 */
using UnityEngine;

[System.Serializable]
public class AndroidConfig : ProductConfig
{
    public string gameCode = "XXXa";

	public string loadingDialogTitle = "Title";
	public string loadingDialogMessage = "Message";
	public string loadingDialogCurrency = "Currency";

	public string supportUrl = "https://support.slotstudio.example";
	public string supportText = "Support text stuff";

	public string amazonApplicationKey = "Amazon Application Key (Only used for kindle)";

    public string androidPlatform = "google|kindle";

    /// <summary>
    /// Of all these fields, this is the only one that defaults to an empty string.
    /// </summary>
    public string gcmSenderId = string.Empty;

    public string leaderboardId = "YOUR_LEADERBOARD_ID";

    // Google purchases key https://support.google.com/googleplay/android-developer/answer/12140
    public string googlePlayKey = "Google purchases key";
    public string bluestacksKey = "Bluestacks purchases key";
}

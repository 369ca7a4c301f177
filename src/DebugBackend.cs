/*
 * Shows a debug overlay, while activate is set, listing configuration keys, the ad state, player
 * fields, purchase data and statistics. Every value is read again on each OnGUI pass, so the text
 * follows live App.Config and App.Player state. Collections are serialized with MiniJSON so they
 * show as one JSON string per label. The close button and a scroll view share one horizontal group
 * inside a fixed area.
 */
using UnityEngine;
public class DebugBackend : MonoBehaviour {	
	/// <summary>
	/// Static, so these styles are shared by every instance, and each Awake replaces the shared
	/// background texture.
	/// </summary>
	private static GUIStyle labelStyle = new GUIStyle();
    private static GUIStyle backgroundStyle = new GUIStyle();
	
    /// <summary>
    /// Captured once when the component is created, so the area size does not follow later screen
    /// changes, while the area origin reads Screen every pass.
    /// </summary>
    private Vector2 windowSize = new Vector2(Screen.width, Screen.height);
	public Vector2 scrollPosition;
	public bool activate;
	public GUISkin guiSkin;
	public static string LatestError = "None";
	public static string LatestStackTrace = "No Stack Trace";
	
	void Awake() {
		labelStyle.normal.textColor = Color.green;
        	// The texture is half the screen width and 80% of its height, measured at Awake.
        	backgroundStyle.normal.background = new Texture2D((int)(Screen.width * 0.5), (int)(Screen.height * 0.8));
	}
	
	public void OnGUI() {
		GUI.skin = guiSkin;

        if (!activate)
			return;

		GUI.color = Color.black;
		// On a 1000x500 screen, with windowSize taken at that same size, the area is the rect
		// (200, 50, 600, 400).
		GUILayout.BeginArea(new Rect((Screen.width*0.2f), (Screen.height*0.1f), windowSize.x*0.6f, windowSize.y*0.8f));
			GUILayout.BeginHorizontal(backgroundStyle);
				GUI.color = Color.green;
				if(GUILayout.Button("X", GUILayout.Width(44), GUILayout.Height(33)))
					activate = false;

			// scrollPosition is a public field, so the offset survives between passes and can be
			// set from the inspector.
			scrollPosition = GUILayout.BeginScrollView(scrollPosition);
			GUILayout.Label(".: CURRENT GAME CONFIGURATION :.\n");
			GUILayout.Label("- Current GameName: Big 2");	
			GUILayout.Label("- Purchases Key: " + App.Config.Key("googlePlayKey"));
			GUILayout.Label("- No Ads Upgrade Key: " + App.Config.Key("noAdsUpgrade"));
			GUILayout.Label("- Tapjoy Key: " + App.Config.Key("tapjoyKey"));
			GUILayout.Label("- Tapjoy Secret: " + App.Config.Key("tapjoySecret"));
			GUILayout.Label("- Burstly App Id: " + App.Config.Key("burstlyAppId"));
			GUILayout.Label("- Burstly Offerwall Zone Id: " + App.Config.Key("burstlyOfferwallZoneId"));
			GUILayout.Label("- Burstly Video Zone Id: " + App.Config.Key("burstlyVideoZoneId"));
			GUILayout.Label("- Market URL: " + App.Config.Key("marketUrl"));
			GUILayout.Label("- Burstly Currency: " + App.Config.Key("burstlyCurrency"));
			GUILayout.Label("- Chartboost App Id: " + App.Config.Key("chartboostAppId"));
			GUILayout.Label("- Chartboost App Signature: " + App.Config.Key("chartboostAppSignature") + "\n");
			GUILayout.Label("- AllowedDevices: " + AllowedDevices.AllowedId + "\n");
			// The label calls InterstitialAdsEnabled on every pass; the button calls it once more
			// and drops the result.
			GUILayout.Label("- Ads Enabled? : " + AdsWrapper.InterstitialAdsEnabled() + "\n");
			if(GUILayout.Button("Call AdsEnabled", GUILayout.Width(150), GUILayout.Height(60)))
				AdsWrapper.InterstitialAdsEnabled();
			
			GUILayout.Label("- ERRORS:");
			GUILayout.Label("- PLAYER:");
			GUILayout.Label("-- Level: " + App.Player.level);
			GUILayout.Label("-- Experience: " + App.Player.experience);
			GUILayout.Label("-- Credits: " + App.Player.credits);
			GUILayout.Label("-- Player Id: " + App.Player.id);
			GUILayout.Label("-- Support id: " + App.Player.support );
			GUILayout.Label("-- Unique Device Id: " + App.Player.uuid + "\n");			

			GUILayout.Label("- PURCHASES :");		
			GUILayout.Label("-- Max Item Purchased was: " + App.Player.MaxItemPurchased);
			GUILayout.Label("-- Last purchase was: " +App.Player.last_purchase);
			GUILayout.Label("-- Number of purchases: " + App.Player.NumPurchase);
			GUILayout.Label("-- Total Purchase: " + App.Player.TotalPurchase);
			GUILayout.Label("-- Bonuses Collected: " + App.Player.bonuses_collected);
			GUILayout.Label("-- Last bonus collected was: " + App.Player.last_daily_credits);
			GUILayout.Label("-- Last fresh player coupon was: " +App.Player.last_fresh_player_coupon + "\n");	

			GUILayout.Label("-- STATISTICS:");
			// Whole collections are serialized on every pass, so long logs make long labels and
			// repeat that work each frame.
			GUILayout.Label("-- Player Stats: " + MiniJSON.Json.Serialize(App.Player.PLAYER_STATS));
			GUILayout.Label("-- Purchase log: " + MiniJSON.Json.Serialize(App.Player.PurchaseLog) +"\n");
			GUILayout.Label("-- Coupons: " + MiniJSON.Json.Serialize(App.Player.Coupons)+"\n");
			GUILayout.Label("-- Scrapbooks: " + MiniJSON.Json.Serialize(App.Player.Properties.Scrapbooks) +"\n");
			GUILayout.Label("-- Currently Happy hours:");
			GUILayout.EndScrollView();
			
			// Closes the row opened before the X button, which also holds the scroll view.
			GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
}

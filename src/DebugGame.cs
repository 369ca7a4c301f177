/*
 * Draws a full-screen immediate-mode debug panel from OnGUI, which Unity may call several times
 * per frame, so every button is redrawn and rechecked on each pass. Two scroll views sit side by
 * side. The left holds cheats that change App.Player, ad-forcing switches, the cheat-hand mode and
 * object toggles. The right opens the backend and event debug tools and prints player, window,
 * quality, memory, language and font details. Player changes post a DoRenderLabels notification so
 * other views can refresh, while closing and FPS control go out as messages to parent objects,
 * where DebugGameTriggerBox provides OnDoubleClick, ShowFPS and HideFPS.
 */
using UnityEngine;

public class DebugGame : MonoBehaviour
{
	public Vector2 scrollPosition;
	public Vector2 scrollPosition2;
	public Vector2 scrollPosition3;
	
	private Localization localization;
	
	public GameObject betChoice;
	public GameObject[] togglables;

	public GameObject couponCheater;
	public GUISkin guiSkin;
	public string longString = "This is a long-ish string";
	public static string LastReelResults = string.Empty;

	private Vector2 windowSize = new Vector2(Screen.width, Screen.height);
  public int creditsAddAmount = 1000;
	
	public void Start()
	{
		// Found once here and read on every OnGUI pass by the language box, which relies on a
		// Localization being present in the scene.
		localization = FindObjectOfType(typeof(Localization)) as Localization;
	}
	
	public void Update()
	{
	}

	public void OnGUI()
	{
		// Recomputed on each call so the panel follows resolution changes.
		windowSize = new Vector2(Screen.width, Screen.height);
		// These sizes are written into the shared skin on every pass before it is applied.
		guiSkin.button.fontSize = 25;
		guiSkin.label.fontSize = 25;

		// Adjust GUISkin so Slider is not 2x the width shown
		guiSkin.horizontalScrollbar.fixedHeight = guiSkin.verticalScrollbar.fixedWidth;
		guiSkin.horizontalScrollbarThumb.fixedHeight = guiSkin.verticalScrollbarThumb.fixedWidth;
		
		GUI.skin = guiSkin;


        // The area spans the whole screen; all layout below is relative to it.
        GUILayout.BeginArea(new Rect(0, 0, windowSize.x, windowSize.y));

        // Close button / Window title
        GUILayout.BeginHorizontal(GUILayout.Width(windowSize.x / 3));

        if (GUILayout.Button("X", GUILayout.Width(88), GUILayout.Height(88))) {
            // SendMessageUpwards reaches this object and all its ancestors; DebugGameTriggerBox
            // answers by flipping showDebug and its debugObject.
            SendMessageUpwards("OnDoubleClick");
        }
        GUILayout.Box("Big Two", GUILayout.Width(windowSize.x / 3), GUILayout.Height(33));

        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();

        // Scroll Panel 1
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(windowSize.x / 2.1f), GUILayout.Height(windowSize.y - 104));

        GUILayout.Label("__ Player Stats _____");

        GUILayout.BeginHorizontal();
        // creditsAddAmount is a public field, 1000 by default, so the step can be changed in the
        // Inspector.
        if (GUILayout.Button("+" + creditsAddAmount + " Credits", GUILayout.Height(88))) {
            App.Player.AddCredits(creditsAddAmount);
            NotificationCenter.DefaultCenter.PostNotification(this, "DoRenderLabels");
        } 
        if (GUILayout.Button("-" + 500 + " Credits", GUILayout.Height(88))) {
            App.Player.AddCredits(-500);
            NotificationCenter.DefaultCenter.PostNotification(this, "DoRenderLabels");
        }
		if (GUILayout.Button("Out of Credits", GUILayout.Height(88))) 
		{
			// Passes the negated current balance, so the credit change goes through AddCredits
			// like the other buttons.
			App.Player.AddCredits(-App.Player.credits);
			NotificationCenter.DefaultCenter.PostNotification(this, "DoRenderLabels");
		}

		GUILayout.EndHorizontal(); // Credits Cheats

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Reset Player", GUILayout.Height(88)))
        {
            App.Player.level = 1;
            App.Player.experience = 10;
            // SaveState runs before TotalPurchase and MaxItemPurchased are changed, so those two
            // are set after the save call.
            App.Player.SaveState();

			NotificationCenter.DefaultCenter.PostNotification(this, "DoRenderLabels");
            
			App.Player.TotalPurchase = 0;
			App.Player.MaxItemPurchased = " ";
        }

		if (GUILayout.Button("Add Level", GUILayout.Height(88)))
		{
			App.Player.level++;
			App.Player.SaveState();

			NotificationCenter.DefaultCenter.PostNotification(this, "DoRenderLabels");
		}

		if (GUILayout.Button("+ 500 Exp", GUILayout.Height(88)))
		{
			// The experience change is left to whatever listens for CheatXP.
			NotificationCenter.DefaultCenter.PostNotification(this, "CheatXP");
		}

		GUILayout.EndHorizontal(); // Player stats cheats
			
		GUILayout.Label("__ Game Specific _____");

		// Change Plays per Bet
		GUILayout.BeginHorizontal();
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();


		GUILayout.EndHorizontal();

		
		
		///////////////////////////////////////////////// Cheats
		GUILayout.Label("__ Cheats _______");


		// Ads
		GUILayout.BeginHorizontal();
		// The label shows the current state and a click switches it; the two buttons after this
		// follow the same pattern.
		if (GUILayout.Button(AdsWrapper.AdsHacked()? "Restore ads logic": "Force ads to show", GUILayout.Height(88)))
		{
			if(AdsWrapper.AdsHacked())
				AdsWrapper.RestoreAdsLogic();
			else
				AdsWrapper.ForceAdsToShow();
		}
		if (GUILayout.Button(AdsWrapper.ChartboostForced()? "Restore Chartboost logic": "Force Chartboost ads", GUILayout.Height(88)))
		{
			if(AdsWrapper.ChartboostForced())
				AdsWrapper.RestoreChartboostLogic();
			else
				AdsWrapper.ForceChartboostOnly();

		}
		if (GUILayout.Button(AdsWrapper.ApplovinForced()? "Restore Applovin logic": "Force Applovin ads", GUILayout.Height(88)))
		{
			if(AdsWrapper.ApplovinForced())
				AdsWrapper.RestoreApplovinLogic();
			else
				AdsWrapper.ForceApplovinOnly();

		}
		GUILayout.EndHorizontal();
		// Purchaser
		GUILayout.BeginHorizontal();

		if (GUILayout.Button("Make Purchaser", GUILayout.Height(88)))
		{
			// Setting TotalPurchase to 90 or back to 0 switches the player between purchaser and
			// non-purchaser for testing.
			App.Player.TotalPurchase = 90.00f;
		}
		if (GUILayout.Button("Reset Purchaser", GUILayout.Height(88)))
		{
			App.Player.TotalPurchase = 0.00f;
		}
		if (GUILayout.Button("Reset Free Item", GUILayout.Height(88)))
		{
			PlayerPrefs.SetInt("player_got_free_item", 0);
			// Save writes PlayerPrefs to disk immediately.
			PlayerPrefs.Save ();
		}
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		// The button names the current mode, and each click moves on to the next: 0 to 1 to 2 and
		// back to 0; any other value matches no case and draws no button.
		switch(GameController.PLAYER_CHEAT_HAND)
		{
			case 0:
				if (GUILayout.Button("No Cheat Hand", GUILayout.Height(88)))
				{
					GameController.PLAYER_CHEAT_HAND = 1;
				}
			break;
			case 1:
				if (GUILayout.Button("Dragon Hand", GUILayout.Height(88)))
				{
					GameController.PLAYER_CHEAT_HAND = 2;
				}
				break;
			case 2:
				if (GUILayout.Button("Golden Whoopin Hand", GUILayout.Height(88)))
				{
					GameController.PLAYER_CHEAT_HAND = 0;
				}
				break;
		}

		
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		GUILayout.Box("Frames Per Second : ");
		if (GUILayout.Button("Show", GUILayout.Height(88))) {
			// Sent only to the components on the direct parent, which must exist.
			transform.parent.SendMessage("ShowFPS");
		}
		if (GUILayout.Button("Hide", GUILayout.Height(88))) {
			transform.parent.SendMessage("HideFPS");
		}
		GUILayout.EndHorizontal();

		GUILayout.Label("Toggle:");
		// Each button's label shows the object's activeSelf, and a click flips it through
		// NGUITools.SetActive.
		for (int i = 0; i < togglables.Length; i++) {
			if (togglables[i].activeSelf) {
				if(GUILayout.Button(togglables[i].name + ": on", GUILayout.Height(88))) {
					NGUITools.SetActive(togglables[i], false);
				}
			} else {
				if(GUILayout.Button(togglables[i].name + ": off", GUILayout.Height(88))) {
					NGUITools.SetActive(togglables[i], true);
				}
			}
		}
		
		GUILayout.EndScrollView();

		// Scroll Panel 2
		scrollPosition2 = GUILayout.BeginScrollView(scrollPosition2, GUILayout.Width(windowSize.x / 2.1f), GUILayout.Height(windowSize.y - 64));
		
		///////////////////////////////////////////////// DEBUG PAGES (Big Two, Events)
		GUILayout.Label("_________________");

		
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("Debug Backend (Big 2 App)", GUILayout.Height(48)))
		{
			// An existing DebugBackend anywhere in the scene is reused; otherwise, one is added to
			// this object and activated.
			DebugBackend debugBackend = FindObjectOfType(typeof(DebugBackend)) as DebugBackend;
			if (debugBackend == null)
				debugBackend = gameObject.AddComponent<DebugBackend>();
			if (debugBackend != null)
				debugBackend.activate = true;
		}
		if (GUILayout.Button("Debug Events", GUILayout.Height(48)))
		{
			// An AuditTracker is created on a new GameObject when none exists, and the debug panel
			// is closed afterwards so the event view is not covered.
			AuditTracker debugAudit = FindObjectOfType(typeof(AuditTracker)) as AuditTracker;
			if (debugAudit == null)
			{
				var trackObject = new GameObject();
				trackObject.AddComponent<AuditTracker>();
				debugAudit = trackObject.GetComponent<AuditTracker>();
			}
			if (debugAudit != null)
				debugAudit.activate = true;

			CloseWindow();
		}
		GUILayout.EndHorizontal();

		GUILayout.Label("_________________");
		// END DEBUG PAGES

		GUILayout.Box("Player..credits: " + App.Player.credits
		              + "\nPlayer..exp: " + App.Player.experience
		              + "\nPlayer is purchaser: " + AdsWrapper.IsPurchaser()
		              + "\n'Video rewards count: " + AdsWrapper.videoRewardsCount
		              + "\nAds Wrapper  is init: " + AdsWrapper.initialized
		             );

		// Window manager counts and names are read fresh on every pass.
		GUILayout.Box("Active windows: "        + AbstractWindowsManager.Instance.DebugGetActiveWindowsCount()
		              + "\nQueued Windows: "        + AbstractWindowsManager.Instance.DebugGetQueuedWindowsCount()
		              + "\n" + AbstractWindowsManager.Instance.DebugGetCurrentWindowName()
		              + "\n" + AbstractWindowsManager.Instance.DebugGetQueuedWindowsList()
		              + "\n"
		             );

		
		// QualitySettings
		if (GUILayout.Button("Quality: " + QualitySettings.names[QualitySettings.GetQualityLevel()]))
		{
			// Steps to the next quality level and wraps: with 6 names at level 5, 6 exceeds 5, so
			// it goes to 0.
			int currentQualityLevel = QualitySettings.GetQualityLevel();
			currentQualityLevel += 1;
			
			if (currentQualityLevel > (QualitySettings.names.Length - 1))
			{
				currentQualityLevel = 0;
			}
			
			QualitySettings.SetQualityLevel(currentQualityLevel);
		}
						
		// GC.GetTotalMemory
		string memOccupied = "GC.GetTotalMemory(): " + System.GC.GetTotalMemory(false).ToString("#,###");
		GUILayout.Box(memOccupied);
		
		// Languages
		GUILayout.Box("System Language : " + Application.systemLanguage.ToString() + "\n"
		              +" System CultureInfo : " + System.Globalization.CultureInfo.CurrentCulture.Name + " / " + System.Globalization.CultureInfo.CurrentCulture.Parent.Name + "\n"
		              +" System CurrentUICulture : " + System.Globalization.CultureInfo.CurrentUICulture.Name + "\n"
		              +" PlayerPrefs i18n: " + PlayerPrefs.GetString("i18n") + "\n"
		              +" Localization: " + localization.currentLanguage + "\n  "
		              +" \n");
		
		// Collect fonts
		Object[] fonts = Resources.FindObjectsOfTypeAll(typeof(UIFont));
		string fontsString = "UIFonts (" + fonts.Length + ")\n";
		
		foreach(UIFont aFont in fonts)
		{
			fontsString = fontsString + aFont.name + " " + (aFont.isDynamic? "(*DYNAMIC)" : string.Empty) + "\n";
		}
		
		GUILayout.Box("UIFonts:\n " + fontsString);
		
		GUILayout.EndScrollView();
		// END Scroll Panel 2
        
        GUILayout.EndHorizontal();
		
		// END Scroll Panel 1
		
		GUILayout.EndArea();
		//END GUI.BeginArea
	}
	
	/// <summary>
	/// Sends the same message as the X button, so it has the same effect.
	/// </summary>
	public void CloseWindow()
	{
		SendMessageUpwards("OnDoubleClick");
	}
}

/*
 * Draws a full-screen immediate-mode overlay, while activate is set, that lists every tracker in
 * App.Tracker.Trackers with its event names and counts. Awake builds the text styles and a
 * background texture sized to the screen minus a 10-pixel margin on each side. OnGUI recomputes
 * that area every pass, draws a close row and then hands the body to LogEvents. LogEvents gives
 * each tracker a header with its runtime type name and a Clear button that calls ClearCounters,
 * followed by a scroll view of its EventCounter entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class AuditTracker : MonoBehaviour
{
	private GUIStyle labelStyle = new GUIStyle();
	private GUIStyle listStyle = new GUIStyle();
	private GUIStyle counterStyle = new GUIStyle();
	private GUIStyle backgroundStyle = new GUIStyle();

	public bool activate;
	public GUISkin guiskin;
	private Rect areaRect;

	/// <summary>
	/// Scroll offsets for the trackers at positions 0 to 3, kept between OnGUI passes.
	/// </summary>
	Vector2 scrollPosition0 = Vector2.zero;
	Vector2 scrollPosition1 = Vector2.zero;
	Vector2 scrollPosition2 = Vector2.zero;
	Vector2 scrollPosition3 = Vector2.zero;
	
	void Awake ()
	{
		// The area is inset 10 pixels on every side; a 1920x1080 screen gives a 1900x1060 rect at
		// (10,10).
		areaRect = new Rect(10, 10, Screen.width-20, Screen.height-20) ;
		
		labelStyle.alignment = TextAnchor.UpperCenter;
		labelStyle.normal.textColor = Color.green;
		
		listStyle.fontSize = 20;
		listStyle.alignment = TextAnchor.MiddleLeft;
		listStyle.normal.textColor = Color.white;
		
		counterStyle.alignment = TextAnchor.MiddleRight;
		counterStyle.fontSize = 20;
		counterStyle.normal.textColor = Color.white;

		// The texture takes the area size at Awake time, and every group that uses backgroundStyle
		// draws it behind its contents.
		backgroundStyle.normal.background = new Texture2D(Screen.width-20, Screen.height-20);
	}

	void Start ()
	{
		
	}

	void OnGUI ()
	{
		if (!activate)
			return;

		GUI.skin = guiskin;
		// Recomputed each pass so the overlay follows screen size changes made after Awake.
		areaRect.Set(10f, 10f, Screen.width-20, Screen.height-20) ;
		
		// A black GUI.color tints the background of the group begun next; it is set back to white
		// before the controls so they keep their own colours.
		GUI.color = Color.black;
		GUILayout.BeginArea(areaRect);
			GUILayout.BeginHorizontal(backgroundStyle);
			
				GUI.color = Color.white;
				// Once cleared, activate makes the next OnGUI return at once, so the overlay stays
				// hidden until something sets the flag again.
				if(GUILayout.Button("X", GUILayout.Width(70), GUILayout.Height(70)))
					activate = false;

				GUILayout.Label("Audit Tracking Events:",labelStyle);
					
			GUILayout.EndHorizontal();
	
			GUI.color = Color.black;
			GUILayout.BeginHorizontal(backgroundStyle);
			LogEvents();
			GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	void LogEvents()
	{
		List<Tracker> trackers = App.Tracker.Trackers;
			
		for (int i = 0; i < trackers.Count; i++) 
		{
			GUI.color = Color.black;
			GUILayout.BeginVertical(backgroundStyle);
				GUI.color = Color.black;
				GUILayout.BeginHorizontal(backgroundStyle);
					GUI.color = Color.white;
					GUILayout.Label(trackers[i].GetType().ToString());
					if(GUILayout.Button("Clear", GUILayout.MinHeight(60), GUILayout.MinWidth(70)))
						trackers[i].ClearCounters();
				GUILayout.EndHorizontal();
			
				GUI.color = Color.white;
				// Only the first four trackers keep their scroll position across frames; a fifth
				// or later tracker scrolls from the top each frame.
				switch(i.ToString())
				{
					case "0":														
						scrollPosition0 = GUILayout.BeginScrollView(scrollPosition0);
						break;	
					case "1":
						scrollPosition1 = GUILayout.BeginScrollView(scrollPosition1);
						break;	
					case "2":
						scrollPosition2 = GUILayout.BeginScrollView(scrollPosition2);
						break;	
					case "3":
						scrollPosition3 = GUILayout.BeginScrollView(scrollPosition3);
						break;	
					default:
						GUILayout.BeginScrollView(Vector2.zero);
						break;
				}
				
				Dictionary<string, int>	counter = trackers[i].EventCounter;
				foreach(KeyValuePair<string, int> key in counter)
				{
					GUI.color = Color.black;
					GUILayout.BeginHorizontal(backgroundStyle);
						GUI.color = Color.green;
						// Nonzero counts are shown in green and zero counts in white, so a counter
						// at 3 is green and a counter at 0 is white.
						if(key.Value == 0)
							GUI.color = Color.white;
						
						GUILayout.Label(key.Key, listStyle);
						GUILayout.Label(key.Value.ToString(), counterStyle);

					GUILayout.EndHorizontal();
				}
				// Closes whichever scroll view the switch opened, including the default branch, so
				// Begin and End calls stay paired.
				GUILayout.EndScrollView();	
			GUILayout.EndVertical();
		}		
	}
}

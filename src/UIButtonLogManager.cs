/*
 * Registers one tracker event per logged button, named from its game object, and reports press
 * details. Buttons that register before Init are queued. Init registers the queued buttons that
 * still exist and clears the queue, after which registration goes straight to the tracker.
 */
using System;
using System.Collections.Generic;

public static class UIButtonLogManager {
	
	private const bool LOGGING = false;
	private const string EVENT_PREFIX = "UIButtonLog_";
	private static List<UIButtonLog> _preRegistrationButtons = new List<UIButtonLog>();
	private static Tracker _tracker = null;
	
	public static void Init (Tracker tracker)
	{
		Log("UIButtonLogManager::Init - " + tracker.GetType().ToString());
		
		_tracker = tracker;
		
		foreach(UIButtonLog button in _preRegistrationButtons)
		{
			// Unity's null comparison skips buttons whose objects were destroyed while queued.
			if(button != null)
				RegisterEvent(button);
		}
		_preRegistrationButtons.Clear();
	}
	
	public static void Register (UIButtonLog button)
	{
		Log("UIButtonLogManager::Register - " + button.gameObject.name);

		if(_tracker == null)
		{
			if(! _preRegistrationButtons.Contains(button))
			{
				_preRegistrationButtons.Add(button);
			}
		}
		else
		{
			RegisterEvent(button);
		}
	}
	
	private static void RegisterEvent (UIButtonLog button)
	{
		Log("UIButtonLogManager::RegisterEvent - " + button.gameObject.name);
		
		// Buttons whose game objects share a name map to the same event.
		_tracker.AddEvent(EVENT_PREFIX + button.gameObject.name);
	}
	
	public static void TrackPress (UIButtonLog button)
	{
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("Enabled", button.isEnabled);
		// A label on the button itself is preferred, then one on a child; with neither, only
		// Enabled is sent.
		if(button.GetComponent<UILabel>() != null)
		{
			eventData.Add("Label", button.GetComponent<UILabel>().text);
		}
		else if(button.GetComponentInChildren<UILabel>() != null)
		{
			eventData.Add("Label", button.GetComponentInChildren<UILabel>().text);
		}
		
		string eventString = string.Empty;
		foreach(KeyValuePair<string, object> eventDataEntry in eventData)
		{
			eventString += eventDataEntry.Key + ": " + eventDataEntry.Value + ", ";
		}
		// Enabled is always present, so there is at least one entry to trim.
		eventString = eventString.Substring(0, eventString.Length - 2);							
		
		Log("UIButtonLogManager::TrackPress - " + button.gameObject.name + "(" + eventString + ")");
		
		App.Tracker.track(EVENT_PREFIX + button.gameObject.name, eventData);
	}
	
	private static void Log(string message)
	{
		if(LOGGING)
		{
			UnityEngine.Debug.Log(message);
		}
	}
	
}

/*
 * Registers tracker events named from property names and sends start, end and change values for
 * them. Names registered before Init are queued and replayed once Init supplies the tracker, while
 * later ones go straight to it. Debug logging is switched off by a constant.
 */
using System;
using System.Collections.Generic;

public static class PropertyLogManager
{
	private const bool LOGGING = false;
	private const string EVENT_PREFIX = "PropertyLog_";
	/// <summary>
	/// The queue is deduplicated, and Init does not clear it, so a second Init registers the queued
	/// names again.
	/// </summary>
	private static List<string> _preRegistrationProperties = new List<string>();
	private static Tracker _tracker = null;
	
	public static void Init (Tracker tracker)
	{
		Log("PropertyLogManager::Init - " + tracker.GetType().ToString());
		
		_tracker = tracker;
		
		foreach(string property in _preRegistrationProperties)
		{
			RegisterEvent(property);
		}
	}
	
	public static void Register (string property)
	{
		Log("PropertyLogManager::Register - " + property);
		
		if(_tracker == null)
		{
			if(! _preRegistrationProperties.Contains(property))
			{
				_preRegistrationProperties.Add(property);
			}
		}
		else
		{
			RegisterEvent(property);
		}
	}
	
	private static void RegisterEvent (string property)
	{
		Log("PropertyLogManager::RegisterEvent - " + property);
		
		_tracker.AddEvent(EVENT_PREFIX + property);
	}
	
	public static void TrackProperty (string property, object startValue, object endValue)
	{
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("startValue", startValue);
		eventData.Add("endValue", endValue);
		
		// Both values must be non-null because GetType is called on each; a delta is added only
		// for two ints, e.g. 5 to 8 gives 3.
		if(startValue.GetType() == typeof(System.Int32) && endValue.GetType() == typeof(System.Int32))
		{
			int deltaValue = (int)endValue - (int)startValue;
			eventData.Add("deltaValue", deltaValue);
		}
		
		string eventDataString = string.Empty;
		foreach(KeyValuePair<string, object> eventDataEntry in eventData)
		{
			eventDataString += eventDataEntry.Key + ": " + eventDataEntry.Value + ", ";
		}
		// Trims the trailing comma and space; the dictionary always holds at least two entries, so
		// the string is long enough.
		eventDataString = eventDataString.Substring(0, eventDataString.Length - 2);
		
		Log("PropertyLogManager::TrackProperty - " + property + "(" + eventDataString + ")");
			
		// Sending goes through App.Tracker, not the tracker handed to Init.
		if(App.Tracker != null)
			App.Tracker.track(EVENT_PREFIX + property, eventData);
	}
	
	private static void Log(string message)
	{
		if(LOGGING)
		{
			UnityEngine.Debug.Log(message);
		}
	}
	
}

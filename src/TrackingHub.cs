/*
 * Fans each event out to the registered trackers; a tracker gets it only when its Takes check
 * passes, which also counts it. Values are sent as text, with null as empty. trackOnce marks an
 * event in PlayerPrefs so it is sent once per install.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// App.Tracker: hands each tracked event to every tracker that takes it. trackOnce events are
/// sent once per install.
/// </summary>
public class TrackingHub
{
	private List<Tracker> _trackers = new List<Tracker>();

	public List<Tracker> Trackers { get { return _trackers; } }

	public void track(string eventName, string propertyName)
	{
		track(eventName, propertyName, null);
	}

	public void track(string eventName, string propertyName, object value)
	{
		string text = value == null ? "" : value.ToString();
		// The loop runs over a copy of the list, so a tracker added while sending does not disturb
		// it.
		foreach (Tracker tracker in _trackers.ToArray())
		{
			if (tracker.Takes(eventName, propertyName))
				tracker.trackEvent(eventName, propertyName, text);
		}
	}

	public void track(string eventName, Dictionary<string, object> data, bool once = false)
	{
		foreach (Tracker tracker in _trackers.ToArray())
		{
			// With no property name, any tracker that registered this event takes it, whatever
			// property it asked for.
			if (tracker.Takes(eventName, null))
				tracker.trackEvent(eventName, data);
		}
	}

	public void trackOnce(string eventName)
	{
		trackOnce(eventName, null, null);
	}

	public void trackOnce(string eventName, string propertyName, object value)
	{
		if (firstTime(eventName))
			track(eventName, propertyName, value);
	}

	private bool firstTime(string eventName)
	{
		string key = "tracked_once_" + eventName;
		if (PlayerPrefs.GetInt(key, 0) == 1)
			return false;
		// The flag is set before sending, so the event counts as sent even if no tracker takes it.
		PlayerPrefs.SetInt(key, 1);
		return true;
	}
}

using System.Collections.Generic;

/// <summary>
/// Base of the analytics trackers. A tracker receives only the events registered with AddEvent
/// (with the property it wants, or null for any) and counts them for the audit overlay.
/// </summary>
public abstract class Tracker
{
	private Dictionary<string, string> _events = new Dictionary<string, string>();
	private Dictionary<string, int> _eventCounter = new Dictionary<string, int>();

	public Dictionary<string, int> EventCounter { get { return _eventCounter; } }

	public void AddEvent(string eventName, string propertyName = null)
	{
		_events[eventName] = propertyName;
		if (!_eventCounter.ContainsKey(eventName))
			_eventCounter[eventName] = 0;
	}

	public void ClearCounters()
	{
		foreach (string key in new List<string>(_eventCounter.Keys))
			_eventCounter[key] = 0;
	}

	/// <summary>Counts a registered event; false when this tracker does not take it.</summary>
	public bool Takes(string eventName, string propertyName)
	{
		string wanted;
		if (!_events.TryGetValue(eventName, out wanted) || (wanted != null && propertyName != null && wanted != propertyName))
			return false;
		_eventCounter[eventName]++;
		return true;
	}

	public abstract void identify(string id);
	public abstract void increment(string eventName, string eventValue);
	public abstract void peopleIncrement(string eventName, string eventValue);
	public abstract void trackEvent(string eventName, Dictionary<string, object> data);
	public abstract void trackEvent(string eventName, string propertyName, string propertyValue);
	public abstract void peopleProperty(string propertyName, string propertyValue);
	public abstract void superProperty(string propertyName, string propertyValue);
	public virtual void trackCharge(string amount, Dictionary<string, object> options) { }
}

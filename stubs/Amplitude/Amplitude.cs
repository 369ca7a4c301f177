// Stand-in for the Amplitude analytics SDK: events are logged, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class Amplitude
{
	static Amplitude instance;

	public static Amplitude Instance { get { return instance ?? (instance = new Amplitude()); } }

	public void setUserId(string userId) { Debug.Log("amplitude: user " + userId); }

	public void logEvent(string eventName, IDictionary<string, object> properties)
	{
		Debug.Log("amplitude: " + eventName + (properties == null ? "" : " " + MiniJSON.Json.Serialize(properties)));
	}
}

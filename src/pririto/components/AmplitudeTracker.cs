/*
 * Turns every tracker call into an Amplitude logEvent. Increments and people or super properties
 * become one-property events, and identify sets Amplitude's user id.
 */
using System.Collections.Generic;

namespace pririto.components
{
	/// <summary>The analytics tracker: hands its events to the Amplitude SDK.</summary>
	public class AmplitudeTracker : Tracker
	{
		public override void identify(string id) { Amplitude.Instance.setUserId(id); }

		/// <summary>
		/// Both increment calls log the event with an "increment" property holding the value, not a
		/// running count.
		/// </summary>
		public override void increment(string eventName, string eventValue) { trackEvent(eventName, "increment", eventValue); }
		public override void peopleIncrement(string eventName, string eventValue) { trackEvent(eventName, "increment", eventValue); }
		public override void peopleProperty(string propertyName, string propertyValue) { trackEvent("people property", propertyName, propertyValue); }
		public override void superProperty(string propertyName, string propertyValue) { trackEvent("super property", propertyName, propertyValue); }

		public override void trackEvent(string eventName, Dictionary<string, object> data)
		{
			Amplitude.Instance.logEvent(eventName, data);
		}

		public override void trackEvent(string eventName, string propertyName, string propertyValue)
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			// A null name sends an empty property map, as trackOnce(eventName) does through
			// TrackingHub.
			if (propertyName != null)
				data[propertyName] = propertyValue;
			Amplitude.Instance.logEvent(eventName, data);
		}
	}
}

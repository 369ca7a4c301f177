/*
 * Shows one calendar entry by writing the given strings into its details and time labels.
 */
using UnityEngine;

public class UICalendarEvent : MonoBehaviour {

	public UILabel details;
	public UILabel time;

	public void SetTime (string strTime) {
		time.text = strTime;
	}

	public void SetDetails (string strDetails) {
		details.text = strDetails;
	}
}

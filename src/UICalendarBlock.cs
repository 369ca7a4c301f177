/*
 * Holds one calendar day: a day label plus a grid of UICalendarEvent rows made from prefab. The
 * rows are tracked in CalendarEvents so that ClearCalendarBlock can destroy them together, and the
 * grid is laid out again on enable or whenever Reposition is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICalendarBlock : MonoBehaviour {

	public UILabel day;
	public UIGrid grid;
	public GameObject prefab;
	public UILabel current;
	public int amount = 4;

	List<UICalendarEvent> calendarEvents = new List<UICalendarEvent>();
	public List<UICalendarEvent> CalendarEvents { 
		get { return calendarEvents;}
		set { calendarEvents = value; }
	}

	void OnEnable () {
		Reposition();
	}

	/// <summary>
	/// The order only names the child object; new rows are not laid out here, so Reposition or
	/// OnEnable must follow.
	/// </summary>
	public void CreateCalendarEvent (int order, string details, string time) {
		GameObject go = NGUITools.AddChild(grid.transform.gameObject, prefab);
		go.name = order + "_CalendarEvent";
		UICalendarEvent cal = go.GetComponent<UICalendarEvent>();
		cal.SetDetails(details);
		cal.SetTime(time);
		CalendarEvents.Add(cal);	

	}

	public void Reposition () {
		grid.Reposition ();
	}

	public void ClearCalendarBlock () {
		if (CalendarEvents.Count > 0) {
			for (int i = 0; i < CalendarEvents.Count; i ++) {
				GameObject go = CalendarEvents[i].gameObject;
				NGUITools.Destroy(go);
			}
		}
		// The list is emptied even when nothing was destroyed, so it never keeps references to
		// destroyed rows.
		CalendarEvents.Clear();
	}

	public void SetCalendarDay (string strText) {
		day.text = strText;
	}



}

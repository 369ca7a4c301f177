using System;
using System.Collections;
using UnityEngine;
using pririto.storage;

/// <summary>
/// Shows on the table what the knobs schedule: the happy hours of the coming days in the
/// calendar blocks (one block a day from today) and the one running now.
/// </summary>
public static class KnobUIManager
{
	public static void DataReady()
	{
		GameController game = UnityEngine.Object.FindObjectOfType<GameController>();
		UICalendarBlock[] blocks = game.happyHourCalendars;
		DateTime today = DateTime.UtcNow.Date;
		for (int day = 0; day < blocks.Length; day++)
		{
			blocks[day].ClearCalendarBlock();
			blocks[day].SetCalendarDay(today.AddDays(day).DayOfWeek.ToString());
		}

		string current = string.Empty;
		int order = 0;
		foreach (DictionaryEntry hour in App.Storage.getKnobs().getJsonDictionary("happy_hours").getData())
		{
			string name = (string)hour.Key;
			JsonDictionary times = new JsonDictionary(hour.Value);
			DateTime start = JsonDictionary.UnixTimeZero.AddSeconds(times.getInt("start", 0));
			DateTime end = JsonDictionary.UnixTimeZero.AddSeconds(times.getInt("end", 0));
			if (HappyHourLogic.CheckActive(name))
				current = name;
			int day = (int)(start.Date - today).TotalDays;
			if (day >= 0 && day < blocks.Length)
				blocks[day].CreateCalendarEvent(order++, name, start.ToString("HH:mm") + " - " + end.ToString("HH:mm"));
		}
		game.currentHappyHourLabel.text = current;
		foreach (UICalendarBlock block in blocks)
			block.Reposition();
	}
}

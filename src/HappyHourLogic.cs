using System;
using pririto.storage;

/// <summary>
/// Happy hours: named boosts (such as "2x_Key_Rate") that the knobs schedule, each with its start
/// and end in Unix seconds ("happy_hours" -> name -> start, end).
/// </summary>
public static class HappyHourLogic
{
	public static bool CheckActive(string name)
	{
		if (App.Storage == null)
			return false;
		JsonDictionary hour = App.Storage.getKnobs().getJsonDictionary("happy_hours").getJsonDictionary(name);
		double now = (DateTime.UtcNow - JsonDictionary.UnixTimeZero).TotalSeconds;
		return hour.getInt("start", int.MaxValue) <= now && now < hour.getInt("end", 0);
	}
}

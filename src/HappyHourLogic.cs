using System;
using System.Collections.Generic;

/// <summary>
/// Happy hours: named boosts (such as "2x_Key_Rate") that run until their end time.
/// </summary>
public static class HappyHourLogic
{
	private static Dictionary<string, DateTime> _endTimes = new Dictionary<string, DateTime>();

	public static bool CheckActive(string name)
	{
		DateTime end;
		return _endTimes.TryGetValue(name, out end) && DateTime.UtcNow < end;
	}
}

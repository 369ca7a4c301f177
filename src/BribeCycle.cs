using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Gifts that bring the player back: at most one a day, given when the data is ready, going round
/// credits, keys, eggs and a larger credits gift. Each is granted, tracked and posted as
/// "OnPlayerBribed" with its PrizeAmount and PrizeType.
/// </summary>
public static class BribeCycle
{
	private const string LAST_KEY = "bribe_cycle_last";
	private const string STAGE_KEY = "bribe_cycle_stage";
	private static readonly string[] TYPES = { "credits", "keys", "eggs", "credits" };
	private static readonly int[] AMOUNTS = { 500, 5, 1, 1500 };
	private static readonly string[] EVENTS = { Events.BRIBES_BRIBE_1, Events.BRIBES_BRIBE_2, Events.BRIBES_BRIBE_3, Events.BRIBES_BRIBE_4 };

	public static void DataReady()
	{
		string last = PlayerPrefs.GetString(LAST_KEY, string.Empty);
		// The first day only starts the cycle.
		if (last == string.Empty)
		{
			PlayerPrefs.SetString(LAST_KEY, DateTime.UtcNow.ToString("o"));
			return;
		}
		if ((DateTime.UtcNow - DateTime.Parse(last, null, System.Globalization.DateTimeStyles.RoundtripKind)).TotalHours < 24)
			return;

		int stage = PlayerPrefs.GetInt(STAGE_KEY, 0);
		Player player = App.Player;
		if (TYPES[stage] == "credits")
			player.AddCredits(AMOUNTS[stage]);
		else if (TYPES[stage] == "keys")
			player.Properties.keys += AMOUNTS[stage];
		else
			player.Properties.AddEgg();
		player.SaveState();
		PlayerPrefs.SetString(LAST_KEY, DateTime.UtcNow.ToString("o"));
		PlayerPrefs.SetInt(STAGE_KEY, (stage + 1) % TYPES.Length);
		App.Tracker.track(EVENTS[stage], "PrizeAmount", AMOUNTS[stage]);

		Hashtable data = new Hashtable();
		data.Add("PrizeAmount", AMOUNTS[stage]);
		data.Add("PrizeType", TYPES[stage]);
		NotificationCenter.DefaultCenter.PostNotification(null, "OnPlayerBribed", data);
	}
}

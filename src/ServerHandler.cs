/*
 * Keeps the award list from the last server sync and cashes awards out. SetAwards replaces the
 * list. CashOutAward takes an award off it at once, so a second call with the same id finds
 * nothing, and posts the player's id with the award id. Grant adds the award's contents and saves
 * the player, but only after the answer confirms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The awards the last server sync returned. Cashing one out tells the server, and once the server
/// confirms, gives the player its contents.
/// </summary>
public class ServerHandler
{
	private static ServerHandler _instance = new ServerHandler();
	private static List<Award> _awards = new List<Award>();

	public static ServerHandler Instance { get { return _instance; } }
	public static List<Award> Awards { get { return _awards; } }

	public void SetAwards(IList awards)
	{
		// A fresh list every call, so a null input leaves no awards rather than the old ones.
		_awards = new List<Award>();
		if (awards == null)
			return;
		foreach (IDictionary award in awards)
		{
			_awards.Add(new Award {
				id = award["id"].ToString(),
				kind = award["kind"] as string,
				amount = Convert.ToDecimal(award["amount"])
			});
		}
	}

	public void CashOutAward(string id)
	{
		Award award = _awards.Find(a => a.id == id);
		if (award == null)
			return;
		_awards.Remove(award);
		Dictionary<string, object> body = new Dictionary<string, object> { { "id", App.Player.id }, { "award_id", id } };
		App.ApiRequester.DoPost("/api/awards/cashout", body, (method, response) => {
			// Only a boolean true "ok" grants. A null answer, which a failed post gives, or a
			// missing or non-boolean "ok" only logs.
			if (response == null || !(response["ok"] is bool) || !(bool)response["ok"])
			{
				Debug.LogWarning("ServerHandler: award " + id + " was not cashed out");
				return;
			}
			Grant(award);
		}, 10, true);
	}

	private static void Grant(Award award)
	{
		// An award with no kind counts as credits.
		switch (string.IsNullOrEmpty(award.kind) ? "credits" : award.kind)
		{
			case "credits":
				App.Player.AddCredits(award.amount);
				break;
			case "keys":
				// The cast truncates, so an amount of 2.5 gives 2 keys, while the egg loop below
				// runs while i is below 2.5 and gives 3 eggs.
				App.Player.Properties.keys += (int)award.amount;
				break;
			case "eggs":
				for (int i = 0; i < award.amount; i++)
					App.Player.Properties.AddEgg();
				break;
			default:
				Debug.LogWarning("ServerHandler: no grant for award kind " + award.kind);
				// This return skips SaveState, so nothing is saved.
				return;
		}
		App.Player.SaveState();
	}
}

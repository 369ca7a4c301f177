using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hourly, daily and weekly leaderboards of credits won. The rivals are made from a seed of the
/// board and its period, so every client shows the same board at the same moment, their credits
/// growing through the period. The player's credits gained in the period are kept in PlayerPrefs;
/// when a period ends with the player on the board, "OnLeaderboardWin" is posted.
/// </summary>
public static class LeaderboardLogic
{
	private const int LEADERS = 20;
	private static readonly string[] BOARDS = { "hourly", "daily", "weekly" };
	private static readonly int[] TOP_CREDITS = { 50000, 1000000, 7000000 };

	private static bool _ready;
	private static decimal _lastCredits;

	/// <summary>The day of the week, 0 for Sunday, when the weekly board starts.</summary>
	public static int currentDay
	{
		get { return (int)DateTime.UtcNow.DayOfWeek; }
	}

	public static void DataReady()
	{
		_ready = true;
		_lastCredits = App.Player.credits;
		Update();
		NotificationCenter.DefaultCenter.PostNotification(null, "OnLeaderboardLogicUpdate");
	}

	public static void Update()
	{
		if (!_ready)
			return;
		bool changed = false;
		decimal gained = App.Player.credits - _lastCredits;
		_lastCredits = App.Player.credits;
		for (int board = 0; board < BOARDS.Length; board++)
		{
			string key = "leaderboard_" + BOARDS[board];
			long period = Period(board, DateTime.UtcNow);
			long savedPeriod = long.Parse(PlayerPrefs.GetString(key + "_period", period.ToString()));
			int credits = PlayerPrefs.GetInt(key, 0);
			if (savedPeriod != period)
			{
				int rank = Rank(Rivals(board, savedPeriod, 1.0), credits);
				if (credits > 0 && rank <= LEADERS)
				{
					Hashtable data = new Hashtable();
					data.Add("LeaderboardName", BOARDS[board]);
					data.Add("UserRank", rank);
					data.Add("UserCredits", credits);
					NotificationCenter.DefaultCenter.PostNotification(null, "OnLeaderboardWin", data);
				}
				credits = 0;
			}
			if (gained > 0)
				credits += decimal.ToInt32(gained);
			if (savedPeriod != period || gained > 0)
			{
				PlayerPrefs.SetString(key + "_period", period.ToString());
				PlayerPrefs.SetInt(key, credits);
				changed = true;
			}
		}
		if (changed)
			NotificationCenter.DefaultCenter.PostNotification(null, "OnLeaderboardLogicUpdate");
	}

	public static LeaderboardData GetLeaderboard(string name)
	{
		int board = Array.IndexOf(BOARDS, name);
		DateTime now = DateTime.UtcNow;
		long period = Period(board, now);
		double elapsed = (now - Start(board, period)).TotalSeconds / Length(board).TotalSeconds;
		return new LeaderboardData(Rivals(board, period, elapsed), PlayerPrefs.GetInt("leaderboard_" + name, 0));
	}

	private static List<LeaderboardPlayer> Rivals(int board, long period, double elapsed)
	{
		System.Random random = new System.Random((int)(period * BOARDS.Length + board));
		List<LeaderboardPlayer> rivals = new List<LeaderboardPlayer>();
		for (int i = 0; i < LEADERS; i++)
		{
			int seed = random.Next();
			double top = TOP_CREDITS[board] * (0.05 + 0.95 * random.NextDouble());
			rivals.Add(new LeaderboardPlayer(seed, (int)(top * elapsed)));
		}
		rivals.Sort((a, b) => b.credits.CompareTo(a.credits));
		return rivals;
	}

	private static int Rank(List<LeaderboardPlayer> rivals, int credits)
	{
		int rank = 1;
		foreach (LeaderboardPlayer rival in rivals)
		{
			if (rival.credits > credits)
				rank++;
		}
		return rank;
	}

	private static TimeSpan Length(int board)
	{
		return board == 0 ? TimeSpan.FromHours(1) : TimeSpan.FromDays(board == 1 ? 1 : 7);
	}

	// Weeks start on Sunday; the Unix epoch was a Thursday, four days after one.
	private static DateTime Start(int board, long period)
	{
		DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		return board == 2 ? epoch.AddDays(period * 7 - 4) : epoch.AddTicks(period * Length(board).Ticks);
	}

	private static long Period(int board, DateTime now)
	{
		TimeSpan since = now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		return board == 2 ? ((long)since.TotalDays + 4) / 7 : since.Ticks / Length(board).Ticks;
	}
}

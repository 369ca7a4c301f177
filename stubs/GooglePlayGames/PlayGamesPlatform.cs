// Stand-in for Google Play Games' PlayGamesPlatform: sign-in succeeds as a local test user;
// achievements and scores are logged, and the UIs close at once.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private class LocalUser : ILocalUser
		{
			public bool authenticated;
			/// <summary>
			/// Sign-in always succeeds at once with no UI, where the real plugin can fail and pass
			/// false.
			/// </summary>
			public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
		}

		public static bool DebugLogEnabled { get { return OurUtils.Logger.DebugLogEnabled; } set { OurUtils.Logger.DebugLogEnabled = value; } }
		public static PlayGamesPlatform Instance = new PlayGamesPlatform();

		private LocalUser _user = new LocalUser();

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return _user; } }

		public void SignOut() { _user.authenticated = false; }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			OurUtils.Logger.d("achievement " + achievementID + " " + progress);
			// Only the signed-in flag decides success here; nothing reaches a server.
			callback(_user.authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			OurUtils.Logger.d("score " + score + " on " + board);
			callback(_user.authenticated);
		}

		public void ShowAchievementsUI() { OurUtils.Logger.d("achievements UI"); }
		public void ShowLeaderboardUI(string leaderboardId) { OurUtils.Logger.d("leaderboard UI " + leaderboardId); }
	}
}

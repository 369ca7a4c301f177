/*
 * Wraps Google Play Games through Unity's Social API. Init activates the platform and tries a
 * silent sign-in if a PlayerPrefs flag from an earlier success is set. Auth stores the result in
 * _auth. On success it saves that flag and runs the single pending _afterAuth action once. The
 * display methods defer themselves through _afterAuth and start Auth when not signed in, while
 * unlock and score calls just return. A second deferred request replaces the first.
 */
using UnityEngine;
using System;
using GooglePlayGames;

namespace pririto.plugins
{
	public class GameServicesPlugin
	{
		private static bool _auth = false;

		public static void Init ()
		{
			PlayGamesPlatform.DebugLogEnabled = true;
			PlayGamesPlatform.Activate();

			if (PlayerPrefs.GetInt("google_play_auth", 0) > 0) {
				Debug.Log("GOOGLE PLAY SILENT AUTH!");
				Auth();
			}
		}

		private static Action _afterAuth;
		private static void Auth ()
		{
			Social.localUser.Authenticate((bool success) => {
				_auth = success;
				
				if (success) {
					PlayerPrefs.SetInt("google_play_auth", 1);
					// After a failed sign-in the pending action is kept, so the next successful
					// Auth still runs it.
					if (_afterAuth != null) {
						_afterAuth();
						_afterAuth = null;
					}
				}
				
				return;
			});
		}
		
		/// <summary>
		/// Casts Social.Active, so Init must have called Activate first or the cast fails. The
		/// saved PlayerPrefs flag is left as is, so a later Init still tries silent sign-in.
		/// </summary>
		public static void SignOut ()
		{
			((PlayGamesPlatform)Social.Active).SignOut();
			_auth = false;
		}
		
		public static void DisplayAchievements ()
		{
			if (!_auth) {
				_afterAuth = DisplayAchievements;
				Auth();
				return;
			}
			Social.ShowAchievementsUI();
		}
		
		public static void UnlockAchievement (string achievementId)
		{
			if (!_auth) {
				return;
			}
			Social.ReportProgress(achievementId, 100, (bool success) => {
				return;
			});
		}
		
		public static void DisplayLeaderboards (String leaderboardId = "LEADERBOARD_ID_PLACEHOLDER")
		{
			if (!_auth) {
				_afterAuth = () => DisplayLeaderboards(leaderboardId);
				Auth();
				return;
			}
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardId);
		}
		
		public static void PostLeaderboardScore (Int32 score, String leaderboardId = "LEADERBOARD_ID_PLACEHOLDER")
		{
			if (!_auth) {
				return;
			}
			
			if (PlayerPrefs.GetInt("invalid_purchaser", 0) == 1) {
				Debug.Log ("Fraud Purchaser - Not posting leaderboard score!");
				return;
			}
			Social.ReportScore(score, leaderboardId, (bool success) => {
				return;
			});
		}
		
		public static void PostLeaderboardScore (decimal score, String leaderboardId = "LEADERBOARD_ID_PLACEHOLDER")
		{
			if (!_auth) {
				return;
			}
			
			if (PlayerPrefs.GetInt("invalid_purchaser", 0) == 1) {
				Debug.Log ("Fraud Purchaser - Not posting leaderboard score!");
				return;
			}
			
			// The explicit decimal-to-long conversion truncates toward zero: 12.9 becomes 12 and
			// -3.7 becomes -3. A value outside the Int64 range throws OverflowException.
			Int64 longScore = (Int64) score;
			Social.ReportScore(longScore, leaderboardId, (bool success) => {
				return;
			});
		}
	}
}

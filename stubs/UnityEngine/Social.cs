// Stand-in for UnityEngine.Social: the active social platform (Google Play Games once activated).
// Without one, sign-in fails and reports go nowhere.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		private class NoUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback) { callback(false); }
		}

		private class NoPlatform : ISocialPlatform
		{
			private NoUser _user = new NoUser();
			public ILocalUser localUser { get { return _user; } }
			public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
			public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
			public void ShowAchievementsUI() { }
		}

		/// <summary>
		/// Here this is a plain field. In Unity, Social.Active is a property.
		/// </summary>
		public static ISocialPlatform Active = new NoPlatform();

		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}

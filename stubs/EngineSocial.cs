// Plain stand-in for the Unity engine's Social API and its default local platform, which signs in and keeps reported progress and scores in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void ReportProgress(string achievementID, double progress, Action<bool> callback);

		void ReportScore(long score, string board, Action<bool> callback);

		void ShowAchievementsUI();

		void ShowLeaderboardUI();
	}

	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; set; }

		public void Authenticate(Action<bool> callback)
		{
			// Sign-in always succeeds at once with no prompt, whereas Unity's social platforms can
			// pass false to the callback.
			authenticated = true;
			callback?.Invoke(true);
		}
	}

	public class Local : ISocialPlatform
	{
		public readonly LocalUser user = new LocalUser();
		public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public ILocalUser localUser { get { return user; } }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			achievements[achievementID] = progress;
			callback?.Invoke(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			scores[board] = score;
			callback?.Invoke(true);
		}

		/// <summary>
		/// Only the count is logged and no screen opens, while Unity's Social.ShowAchievementsUI
		/// shows the platform's achievements screen.
		/// </summary>
		public void ShowAchievementsUI() { Debug.Log("Achievements: " + achievements.Count); }

		public void ShowLeaderboardUI() { Debug.Log("Leaderboards: " + scores.Count); }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active { get; set; } = new SocialPlatforms.Local();

		public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }

		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }

		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}

// Plain stand-in for Google Play Games: the platform is the engine's local platform, which it reuses for sign-in, achievements and scores.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;

	public class PlayGamesPlatform : Local
	{
		internal static PlayGamesPlatform instance;

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
					instance = new PlayGamesPlatform();
				return instance;
			}
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			instance = new PlayGamesPlatform();
		}

		// Makes the instance Social.Active.
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		// Adds the steps to the kept progress of that achievement.
		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			double progress;
			achievements.TryGetValue(achievementID, out progress);
			achievements[achievementID] = progress + steps;
			if (callback != null)
				callback(true);
		}

		public void SignOut()
		{
			user.authenticated = false;
		}
	}

	public class PlayGamesUserProfile
	{
		protected internal PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
		{
		}
	}
}

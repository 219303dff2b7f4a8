// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi), a sign-in
// service that is not here: activating makes it Social's platform, signing in succeeds, and the
// achievements reported and incremented while signed in are kept in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	/// <summary>An achievement as the platform keeps it.</summary>
	public class Achievement
	{
		public int CurrentSteps;
		public double Progress;
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		internal static PlayGamesPlatform instance;
		bool authenticated;
		public readonly Dictionary<string, Achievement> Achievements = new Dictionary<string, Achievement>();
		public int AchievementsUIShown;

		public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

		public static PlayGamesPlatform Activate() => (PlayGamesPlatform)(Social.Active = Instance);

		public ILocalUser localUser => this;

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}

		public bool IsAuthenticated() => authenticated;

		Achievement Get(string id) => Achievements.TryGetValue(id, out Achievement a) ? a : Achievements[id] = new Achievement();

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			if (authenticated) Get(achievementID).CurrentSteps += steps;
			callback(authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (authenticated) Get(achievementID).Progress = progress;
			callback(authenticated);
		}

		public void ShowAchievementsUI()
		{
			if (authenticated) AchievementsUIShown++;
		}
	}
}

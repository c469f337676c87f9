// Stand-in for Unity's social platform (Game Center), a sign-in service that is not rebuilt:
// the local user is always signed in and achievement progress is kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
	}

	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		/// <summary>Whether the completion banner is shown, for the host to read.</summary>
		public static bool bannerShown;

		public static void ShowDefaultAchievementCompletionBanner(bool value) { bannerShown = value; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100; } }
		}

		class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback) { callback(true); }
		}

		static readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

		public static ILocalUser localUser { get; } = new LocalUser();

		public static void LoadAchievements(Action<IAchievement[]> callback) { callback(achievements.Values.ToArray<IAchievement>()); }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			achievements[achievementID] = new Achievement { id = achievementID, percentCompleted = progress };
			callback?.Invoke(true);
		}

		internal static void Reset() { achievements.Clear(); }

		/// <summary>Host side: the progress reported for an achievement, or -1.</summary>
		public static double ProgressOf(string achievementID)
		{
			return achievements.TryGetValue(achievementID, out Achievement a) ? a.percentCompleted : -1;
		}
	}
}

// Stand-in for the Unity engine's Social: a local user who signs in at once, and achievement
// progress kept in memory for the run.
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
	public static class Social
	{
		static readonly LocalUser s_LocalUser = new LocalUser();

		public static ILocalUser localUser { get { return s_LocalUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			s_LocalUser.SetProgress(achievementID, progress);
			if (callback != null) callback(true);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			IAchievement[] achievements = s_LocalUser.GetAchievements();
			if (callback != null) callback(achievements);
		}
	}
}

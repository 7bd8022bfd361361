// Stand-in for the Unity engine's local user: signs in at once, has no friends, and keeps the
// achievement progress reported during the run.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms.Impl
{
	/// <summary>
	/// SetProgress creates an entry at zero on the first report and then overwrites its progress;
	/// GetAchievements returns a copy taken under the lock.
	/// </summary>
	public class LocalUser : ILocalUser
	{
		readonly Dictionary<string, Achievement> m_Achievements = new Dictionary<string, Achievement>();
		bool m_Authenticated;

		public string userName { get { return "LocalUser"; } }
		public string id { get { return "0"; } }
		public bool isFriend { get { return false; } }
		public bool authenticated { get { return m_Authenticated; } }
		public IUserProfile[] friends { get { return new IUserProfile[0]; } }

		public void Authenticate(Action<bool> callback)
		{
			m_Authenticated = true;
			if (callback != null) callback(true);
		}

		public void LoadFriends(Action<bool> callback)
		{
			if (callback != null) callback(true);
		}

		internal void SetProgress(string achievementID, double progress)
		{
			lock (m_Achievements)
			{
				Achievement achievement;
				if (!m_Achievements.TryGetValue(achievementID, out achievement))
				{
					achievement = new Achievement(achievementID, 0.0);
					m_Achievements[achievementID] = achievement;
				}
				achievement.Report(progress);
			}
		}

		internal IAchievement[] GetAchievements()
		{
			lock (m_Achievements) return new List<Achievement>(m_Achievements.Values).ToArray();
		}
	}
}

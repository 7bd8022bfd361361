// Stand-in for the Unity engine's IAchievement: the progress of one achievement.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
		DateTime lastReportedDate { get; }
	}
}

// Stand-in for the Unity engine's achievement record: an id and the progress last reported.
using System;

namespace UnityEngine.SocialPlatforms.Impl
{
	/// <summary>
	/// Completed at 100 percent or more; Report stores progress, stamps local time.
	/// </summary>
	public class Achievement : IAchievement
	{
		DateTime m_LastReportedDate;

		public Achievement(string id, double percentCompleted)
		{
			this.id = id;
			this.percentCompleted = percentCompleted;
		}

		public string id { get; set; }
		public double percentCompleted { get; set; }
		public bool completed { get { return percentCompleted >= 100.0; } }
		public DateTime lastReportedDate { get { return m_LastReportedDate; } }

		internal void Report(double progress)
		{
			percentCompleted = progress;
			m_LastReportedDate = DateTime.Now;
		}

		public override string ToString() { return id + " - " + percentCompleted + " - " + completed; }
	}
}

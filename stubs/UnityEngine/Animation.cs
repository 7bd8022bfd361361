// Stand-in for the Unity engine's (legacy) Animation: which clips play and for how long; nothing
// moves. A clip counts as playing until its length has run out in game time.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		AnimationClip m_Clip;

		public AnimationClip clip
		{
			get { return m_Clip; }
			set
			{
				m_Clip = value;
				if (value != null && !m_States.ContainsKey(ClipName(value))) AddClip(value, ClipName(value));
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				return m_States.TryGetValue(name, out state) ? state : null;
			}
		}

		static string ClipName(AnimationClip clip) { return clip.name ?? ""; }

		public void AddClip(AnimationClip clip, string newName)
		{
			m_States[newName] = new AnimationState(newName, clip);
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState state in m_States.Values)
					if (state.IsPlaying) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.IsPlaying;
		}

		// Plays the default clip; false when there is none.
		public bool Play()
		{
			if (m_Clip == null) return false;
			return Play(ClipName(m_Clip));
		}

		// Plays the named clip alone; false when there is no such clip.
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			foreach (AnimationState other in m_States.Values) other.playing = false;
			state.playing = true;
			state.startTime = Time.time;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState state in m_States.Values) state.playing = false;
		}

		public void Stop(string name)
		{
			AnimationState state = this[name];
			if (state != null) state.playing = false;
		}
	}
}

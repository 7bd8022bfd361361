// Stand-in for the Unity engine's AudioSource: what plays and how (nothing is heard). A clip
// counts as playing from its start until its length has run out in game time, or until stopped
// when it loops.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool m_Playing;
		float m_StartTime;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float pitch { get; set; } = 1f;
		public bool playOnAwake { get; set; } = true;

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || clip == null) return false;
				float elapsed = Time.time - m_StartTime;
				if (elapsed < 0f) return false;
				return loop || elapsed < clip.length;
			}
		}

		public float time
		{
			get
			{
				if (!m_Playing || clip == null) return 0f;
				float elapsed = Time.time - m_StartTime;
				if (elapsed < 0f) return 0f;
				if (loop && clip.length > 0f) return elapsed % clip.length;
				return elapsed;
			}
		}

		public void Play()
		{
			m_Playing = true;
			m_StartTime = Time.time;
		}

		public void PlayDelayed(float delay)
		{
			m_Playing = true;
			m_StartTime = Time.time + delay;
		}

		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }
	}
}

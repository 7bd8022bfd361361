// Stand-in for the Unity engine's ParticleSystem: an effect's play state, alive from Play for its
// duration; nothing is emitted.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool m_Playing;
		float m_StartTime;

		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get { return IsAlive(); } }
		public float duration { get; set; } = 5f;

		// Alive from Play for its duration (a looping one until stopped).
		public bool IsAlive() { return m_Playing && (loop || Time.time - m_StartTime < duration); }
		public bool IsAlive(bool withChildren) { return IsAlive(); }

		public void Play()
		{
			m_Playing = true;
			m_StartTime = Time.time;
		}

		public void Play(bool withChildren) { Play(); }
		public void Stop() { m_Playing = false; }
		public void Stop(bool withChildren) { m_Playing = false; }
	}
}

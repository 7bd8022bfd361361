// Stand-in for the Unity engine's AnimationState: one clip's play state in an Animation.
namespace UnityEngine
{
	public class AnimationState
	{
		internal float startTime;
		internal bool playing;

		public AnimationState(string name, AnimationClip clip)
		{
			this.name = name;
			this.clip = clip;
		}

		public string name { get; set; }
		public AnimationClip clip { get; private set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; } = 1f;
		public bool loop { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }

		// Seconds into the clip since it was played.
		public float time
		{
			get { return playing ? (Time.time - startTime) * speed : 0f; }
			set { startTime = Time.time - (speed != 0f ? value / speed : 0f); }
		}

		public bool enabled
		{
			get { return IsPlaying; }
			set { playing = value; }
		}

		// Playing until the clip's length has run out (a looping clip plays until stopped).
		internal bool IsPlaying
		{
			get
			{
				if (!playing) return false;
				if (loop) return true;
				if (speed == 0f) return true;
				return (Time.time - startTime) * System.Math.Abs(speed) < length;
			}
		}
	}
}

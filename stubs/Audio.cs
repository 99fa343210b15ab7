// Plain stand-in for Unity's engine: audio clips, sources and mixer snapshots. Nothing is heard; what plays is recorded.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	// isPlaying stays true from Play until Stop (clips have no running time here).
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }

		// Stand-in records: the last clip started by Play or PlayOneShot, and how many were started.
		public AudioClip lastPlayed { get; private set; }
		public int playCount { get; private set; }

		public void Play() { isPlaying = true; Played(clip); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Played(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Played(clip); }

		void Played(AudioClip played) { lastPlayed = played; playCount++; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerSnapshot : Object
	{
		// Stand-in record: how many times TransitionTo was called, and the last time it was given.
		public int transitionCount { get; private set; }
		public float lastTimeToReach { get; private set; }

		public void TransitionTo(float timeToReach) { transitionCount++; lastTimeToReach = timeToReach; }
	}
}

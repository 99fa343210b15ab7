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
		public bool bypassReverbZones;
		public bool isPlaying { get; private set; }

		[System.NonSerialized] readonly System.Collections.Generic.List<AudioClip> played = new System.Collections.Generic.List<AudioClip>();

		// Stand-in records: every clip started by Play or PlayOneShot in order, the last one, how many.
		public System.Collections.Generic.IReadOnlyList<AudioClip> playedClips => played;
		public AudioClip lastPlayed => played.Count > 0 ? played[played.Count - 1] : null;
		public int playCount => played.Count;

		public void Play() { isPlaying = true; Played(clip); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Played(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Played(clip); }

		void Played(AudioClip clip) { played.Add(clip); }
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

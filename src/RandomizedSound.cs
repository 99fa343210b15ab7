using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoundGroup
{
	public string name;
	public List<AudioClip> clips;
}

// Plays a random clip of a named group on this object's AudioSource.
public class RandomizedSound : MonoBehaviour
{
	public List<SoundGroup> groups;

	public void PlayRandom(string group)
	{
		foreach (SoundGroup g in groups)
			if (g.name == group)
				GetComponent<AudioSource>().PlayOneShot(g.clips[Random.Range(0, g.clips.Count)]);
	}
}

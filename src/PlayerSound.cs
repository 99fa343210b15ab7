/*
 * Plays the player's audio on two sources: runSource keeps one looping run clip, and effectSource
 * layers one-shots for gunfire, reloading, mount actions and character cues. Mount clips are
 * picked by casting PlayerMountState to an index. The start and boss-defeated clips come from a
 * CharacterSlots looked up under this object on each call.
 */
using UnityEngine;

[System.Serializable]
public class MountSounds
{
	public AudioClip run;
	public AudioClip appear;
	public AudioClip jump;
	public AudioClip down;
	public AudioClip hit;
}

// The player's sounds; mountSounds is indexed by PlayerMountState.
public class PlayerSound : MonoBehaviour
{
	/// <summary>
	/// Needs one entry per PlayerMountState value, NONE included at index 0; BULL, for example,
	/// reads entry 3.
	/// </summary>
	public MountSounds[] mountSounds = new MountSounds[4];
	public AudioClip gunshot;
	public AudioClip reload;
	public AudioSource runSource; // loops the run clip
	public AudioSource effectSource;

	public void PlayGunshot()
	{
		effectSource.PlayOneShot(gunshot);
	}

	public void PlayReload()
	{
		effectSource.PlayOneShot(reload);
	}

	public void PlayAppearSound(PlayerMountState state)
	{
		effectSource.PlayOneShot(mountSounds[(int)state].appear);
	}

	// NONE stops the run sound.
	public void PlayRunSound(PlayerMountState state)
	{
		// Stopping first makes a mount change restart on the new clip, and leaves silence for
		// NONE.
		runSource.Stop();
		if (state == PlayerMountState.NONE)
			return;
		runSource.clip = mountSounds[(int)state].run;
		runSource.loop = true;
		runSource.Play();
	}

	public void PlayJumpSound(PlayerMountState state)
	{
		effectSource.PlayOneShot(mountSounds[(int)state].jump);
	}

	public void PlayDownSound(PlayerMountState state)
	{
		effectSource.PlayOneShot(mountSounds[(int)state].down);
	}

	public void PlayHitSound(PlayerMountState state)
	{
		effectSource.PlayOneShot(mountSounds[(int)state].hit);
	}

	public void PlayStartSound()
	{
		effectSource.PlayOneShot(GetComponentInChildren<CharacterSlots>().characterStartSound);
	}

	public void PlayBossDefeated()
	{
		effectSource.PlayOneShot(GetComponentInChildren<CharacterSlots>().bossDefeatedSound);
	}
}

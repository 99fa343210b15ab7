/*
 * Gives UI buttons one method per sound group, and each one plays a random clip from that named
 * group. The clips come from the RandomizedSound on this same object. The first instance becomes
 * the static instance, and later duplicates destroy their GameObject.
 */
using UnityEngine;

public class UISoundController : MonoBehaviour {

    public static UISoundController instance = null;

    RandomizedSound menuSounds;

    private void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(this.gameObject);

        menuSounds = GetComponent<RandomizedSound>();
    }

    public void PlayButtonSound()
    {
        menuSounds.PlayRandom("ButtonPress");
    }

    public void PlayBackButtonSound()
    {
        menuSounds.PlayRandom("BackButton");
    }

    public void PlayOpenChest()
    {
        menuSounds.PlayRandom("ChestOpen");
    }

    public void PlayChestReward()
    {
        menuSounds.PlayRandom("ChestReward");
    }

    public void PlayHorseSound()
    {
        menuSounds.PlayRandom("HorseUpgrade");
    }

    public void PlayCrystalExchange()
    {
        menuSounds.PlayRandom("CrystalExchange");
    }

}

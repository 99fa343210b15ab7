/*
 * Holds inspector-assigned attachment transforms and audio clips for a character.
 */
using UnityEngine;

public class CharacterSlots : MonoBehaviour 
{
	public Transform hatSlot;
	public Transform weaponSlot;

	public AudioClip characterStartSound;
	public AudioClip bossDefeatedSound;
}

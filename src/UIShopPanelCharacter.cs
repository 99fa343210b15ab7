/*
 * Shows a 3D preview of the equipped character in the shop while enabled. OnEnable spawns the skin
 * prefab at a fixed position and rotation with the current hat and weapon, and OnDisable destroys
 * it. The animation trigger follows currentAnimation, which SetAnimationState sets; a new state
 * takes effect at the next load.
 */
using Datamodel;
using UnityEngine;

public class UIShopPanelCharacter : MonoBehaviour {

    [HideInInspector]
    public GameObject character;

    public Vector3 position = new Vector3(0.3f, 0.35f, -8.5f);
    public Vector3 rotation = new Vector3(0, 230, 0);
    private ShopAnimationState currentAnimation = ShopAnimationState.ANIM_WEAPON;

    private void OnEnable()
    {
        LoadEquippedCharacter(PlayerDataHelper.instance.CurrentPlayer, PlayerDataHelper.instance.CurrentPlayerSkin, PlayerDataHelper.instance.GetCurrentHatId, PlayerDataHelper.instance.GetCurrentWeaponId);
    }

    private void OnDisable()
    {
        Destroy(character);
    }

    public void SetAnimationState(int anim)
    {
        // Not range-checked; an unnamed value falls to the default case and plays "Default".
        currentAnimation = (ShopAnimationState)anim;
    }

    private void LoadEquippedCharacter(int playerId, int skinId, int hatId, int weaponId)
    {
        // Keeps only one preview alive.
        if(character != null)
        {
            Destroy(character);
        }

        int tmpCharacterId;
        int tmpSkinId;
        // A -1 in either id falls back to the current player and skin together.
        if(playerId == -1 || skinId == -1)
        {
            tmpCharacterId = PlayerDataHelper.instance.CurrentPlayer;
            tmpSkinId = PlayerDataHelper.instance.CurrentPlayerSkin;
        }
        else
        {
            tmpCharacterId = playerId;
            tmpSkinId = skinId;
        }

        character = Instantiate(PlayerDataHelper.instance.GetPlayerShopSkinPrefab(tmpCharacterId, tmpSkinId), position, Quaternion.Euler(rotation));

        Animator animator = character.GetComponent<Animator>();
        switch (currentAnimation)
        {
            case ShopAnimationState.ANIM_DEFAULT:
                animator.SetTrigger("Default");
                break;
            case ShopAnimationState.ANIM_WEAPON:
                animator.SetTrigger("CheckWeapon");
                // The animator receives the weapon id as the float "SelectedWeapon".
                animator.SetFloat("SelectedWeapon", weaponId);
                break;
            default:
                animator.SetTrigger("Default");
                break;
        }

        // Load hat
        if (hatId != -1)
        {
            // The hat id passes through CheckIfHatRandom before the prefab lookup. A null prefab
            // spawns no hat; otherwise the hat is placed at the slot's pose and parented to it.
            hatId = PlayerDataHelper.instance.CheckIfHatRandom(hatId);
            Transform head = character.GetComponent<CharacterSlots>().hatSlot;
            GameObject currentHat = PlayerDataHelper.instance.GetHatPrefab(hatId);
            if (currentHat != null)
            {
                GameObject hat = Instantiate(currentHat, head.position, head.rotation);
                hat.transform.SetParent(head);
            }            
        }        

        // Load weapon
        if (weaponId != -1)
        {
            // A weaponId of -1 spawns no weapon.
            Transform hand = character.GetComponent<CharacterSlots>().weaponSlot;

            GameObject weapon = Instantiate(PlayerDataHelper.instance.GetWeaponPrefab(weaponId), hand.position, hand.rotation);
            weapon.transform.SetParent(hand);
        }
    }
}

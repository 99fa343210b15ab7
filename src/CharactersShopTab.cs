/*
 * Each time the tab is enabled, the menu preview loads the player's current character and skin,
 * current hat or current weapon, depending on which tab this is.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Control the tab in hero panel.
/// </summary>
public class CharactersShopTab : MonoBehaviour
{

	public CustomizationTab tab;
	void OnEnable()
	{
		if (tab == CustomizationTab.Player)
		{
			UIMenuController.instance.LoadCharacter(PlayerDataHelper.instance.CurrentPlayer, PlayerDataHelper.instance.CurrentPlayerSkin);
		}
		else if (tab == CustomizationTab.Hat)
		{
			UIMenuController.instance.LoadHat(PlayerDataHelper.instance.GetCurrentHatId);
		}
		else if (tab == CustomizationTab.Weapon)
		{
			UIMenuController.instance.LoadWeapon(PlayerDataHelper.instance.GetCurrentWeaponId);
		}
	}

	public enum CustomizationTab
	{
		Player,
		Hat,
		Weapon
	}

}

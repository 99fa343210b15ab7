using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop tab for weapons: shows the selected weapon's level and next price; one button buys the
/// next level or equips an owned weapon.
/// </summary>
public class UIWeaponsTab : MonoBehaviour
{
	public Text weaponName;
	public Text weaponLevel;
	public Text weaponPriceGold;
	public Text weaponPriceCrystals;

	public Button actionButton;
	public GameObject buyText;
	public GameObject equipText;

	ShopPanelButtonState buttonState;

	int currentSelected;

	void OnEnable()
	{
		SelectWeapon(PlayerDataHelper.instance.GetCurrentWeaponId);
	}

	/// <summary>
	/// An owned weapon other than the equipped one can be equipped; otherwise the button buys the
	/// next level when it can be afforded.
	/// </summary>
	public void SelectWeapon(int id)
	{
		currentSelected = id;

		int level = PlayerDataHelper.instance.GetWeaponLevel(id);
		weaponName.text = PlayerDataHelper.instance.GetWeaponName(id);
		weaponLevel.text = "LEVEL " + level;
		weaponPriceGold.text = PlayerDataHelper.instance.GetWeaponPriceGold(id).ToString();
		weaponPriceCrystals.text = PlayerDataHelper.instance.GetWeaponPriceCrystals(id).ToString();

		if (level > 0 && PlayerDataHelper.instance.GetCurrentWeaponId != id)
		{
			buttonState = ShopPanelButtonState.STATE_EQUIP;
			actionButton.interactable = true;
		}
		else
		{
			buttonState = ShopPanelButtonState.STATE_BUY;
			actionButton.interactable = PlayerDataHelper.instance.CanBuyWeapon(id);
		}

		buyText.SetActive(buttonState == ShopPanelButtonState.STATE_BUY);
		equipText.SetActive(buttonState == ShopPanelButtonState.STATE_EQUIP);
	}

	public void UniversalButtonAction()
	{
		switch (buttonState)
		{
			case ShopPanelButtonState.STATE_BUY:
				PlayerDataHelper.instance.BuyWeapon(currentSelected);
				break;
			case ShopPanelButtonState.STATE_EQUIP:
				UIMenuController.instance.LoadWeapon(currentSelected);
				break;
		}

		SelectWeapon(currentSelected);
	}
}

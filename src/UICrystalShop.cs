/*
 * Crystal shop panel that enables each exchange button only when the player has enough crystals
 * for it, and refreshes them after an exchange. It forwards crystal purchases to InAppPurchasing.
 * Its sound helpers use whichever sound controller exists in the scene.
 */
using UnityEngine;
using UnityEngine.UI;


public class UICrystalShop : MonoBehaviour
{
	public Button exchange1;
	public Button exchange10;
	public Button exchange50;

	void Start()
	{
		SetButtons();
	}

	private void SetButtons()
	{
		exchange1.interactable = false;
		exchange10.interactable = false;
		exchange50.interactable = false;

		// The thresholds match the three button sizes. With 12 crystals, the 1 and 10 buttons are
		// enabled and the 50 button is not.
		if(PlayerDataHelper.instance.Crystals >= 1)
			exchange1.interactable = true;

		if(PlayerDataHelper.instance.Crystals >= 10)
			exchange10.interactable = true;

		if(PlayerDataHelper.instance.Crystals >= 50)
			exchange50.interactable = true;

	}

	public void Exchange(int crystals)
	{
		PlayerDataHelper.instance.ExchangeCrystals(crystals);

		SetButtons();
	}

	public void PlayButtonSound()
	{
		// The menu controller is preferred and the standalone sound controller is the fallback;
		// with neither present no sound plays.
		if(UIMenuController.instance)
			UIMenuController.instance.PlayButtonSound();
		else if(UISoundController.instance)
			UISoundController.instance.PlayButtonSound();
	}

	public void PlayCrystalExchange()
	{
		if(UIMenuController.instance)
			UIMenuController.instance.PlayCrystalExchange();
		else if(UISoundController.instance)
			UISoundController.instance.PlayCrystalExchange();
	}

	public void BuyCrystals(int quantity)
	{
		InAppPurchasing.BuyCrystals(quantity);
	}
}

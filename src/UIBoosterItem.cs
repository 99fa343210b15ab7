/*
 * Shows one booster's upgrade button, price and level stars. All enabled booster items are kept in
 * a static list, so buying one refreshes every item's price and affordability.
 */
using UnityEngine.UI;
using UnityEngine;

public class UIBoosterItem : MonoBehaviour
{
	public BonusItemType bonusItem;
	public Text priceText;
	public Button actionButton;
	public Image cashPriceImage;
	public Image crystalPriceImage;

	public Image[] starImages;
	public Sprite inactiveStar;
	public Sprite activeStar;

	/// <summary>
	/// Each enable adds an item; any single disable clears the whole list, so it only tracks items
	/// enabled since the last disable.
	/// </summary>
	private static System.Collections.Generic.List<UIBoosterItem> boosterItems = new System.Collections.Generic.List<UIBoosterItem>();

	void OnEnable()
	{
		boosterItems.Add(this);
		SetItems();
	}

	void OnDisable()
	{
		actionButton.interactable = false;	
		boosterItems.Clear();
	}

	void SetItems()
	{
		actionButton.interactable = false;

		int price = PlayerDataHelper.instance.GetBoosterPriceGold(bonusItem);
		int priceCrystals = PlayerDataHelper.instance.GetBoosterPriceCrystals(bonusItem);

		if(PlayerDataHelper.instance.CanBuyBooster(bonusItem))
		{
			actionButton.interactable = true;
		}

		// Whichever price is larger decides the currency shown. For example, 500 gold and 0
		// crystals shows the cash icon and 500; equal prices show the crystal icon.
		if(price > priceCrystals)
		{
			cashPriceImage.gameObject.SetActive(true);
			crystalPriceImage.gameObject.SetActive(false);
			priceText.text = price.ToString();
		}
		else
		{
			cashPriceImage.gameObject.SetActive(false);
			crystalPriceImage.gameObject.SetActive(true);
			priceText.text = priceCrystals.ToString();
		}

		for(int i=0; i<starImages.Length; i++)
		{
			// Stars fill from the left: a booster at level 2 with five star images shows two
			// active stars.
			if(PlayerDataHelper.instance.GetBoosterLevel(bonusItem) > i)
			{
				starImages[i].sprite = activeStar;
			}
			else
			{
				starImages[i].sprite = inactiveStar;
			}
			
		}
	}

	public void UpgradeBooster()
	{
		PlayerDataHelper.instance.BuyBooster(bonusItem);

		for(int i=0; i<boosterItems.Count; i++)
			boosterItems[i].SetItems();
	}

	
}

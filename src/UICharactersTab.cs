/*
 * Drives the character shop tab. It spawns a 3D preview of the selected character, and it switches
 * one action button between buying and equipping the selected skin. SelectCharacter and SelectSkin
 * track the selection. SelectSkin refreshes the currency texts, prices, the buy or equip label and
 * whether the button is clickable. Buying or equipping is delegated to PlayerDataHelper or
 * UIMenuController, and the panel is refreshed afterwards. The preview is destroyed on disable and
 * rebuilt on enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICharactersTab : MonoBehaviour
{
	// Preview items
	public Text money;
	public Text crystals;

	public Text characterPrice;
	public Text characterPriceCrystals;

	public Button actionButton;

	public GameObject buyText;
	public GameObject equipText;

	// Private members
	private ShopPanelButtonState buttonState;

	private GameObject character;

	private int currentSelectedChar;
	private int currentSelectedSkin;

	#region MonoBehaviour
	/// <summary>
	/// SelectCharacter resets the skin to 0 before the preview is loaded, so the rebuilt preview
	/// always shows skin 0 of the remembered character.
	/// </summary>
	void OnEnable()
	{
		SelectCharacter(currentSelectedChar);
		LoadEquippedCharacter(currentSelectedChar, currentSelectedSkin, -1, -1);
	}

	void OnDisable()
	{
		Destroy(character);
	}

	#endregion

	public void SelectCharacter(int charId)
	{
		// The preview is rebuilt only when the character changes, and always with skin 0; choosing
		// a skin later does not change the model.
		if(currentSelectedChar != charId)
		{
			LoadEquippedCharacter(charId, 0, -1, -1);
		}

		currentSelectedChar = charId;
		SelectSkin(0);
	}

	public void SelectSkin(int skinId)
	{
		SetCash();

		currentSelectedSkin = skinId;

		// For an owned skin the button equips it. It is disabled when that skin's prefab is
		// already the player's current one.
		if(PlayerDataHelper.instance.CharacterBought(currentSelectedChar, skinId))
		{
			characterPrice.text = "0";
			characterPriceCrystals.text = "0";
			buttonState = ShopPanelButtonState.STATE_EQUIP;
			buyText.SetActive(false);
			equipText.SetActive(true);

			if(PlayerDataHelper.instance.GetCurrentPlayerSkinPrefab() == PlayerDataHelper.instance.GetPlayerSkinPrefab(currentSelectedChar, skinId) || !PlayerDataHelper.instance.CharacterBought(currentSelectedChar, skinId))
			{
				actionButton.interactable = false;
			}
			else
			{
				actionButton.interactable = true;
			}
		}
		else
		{
			characterPrice.text = PlayerDataHelper.instance.GetCharacterPriceGold(currentSelectedChar, skinId).ToString();
			characterPriceCrystals.text = PlayerDataHelper.instance.GetCharacterPriceCrystals(currentSelectedChar, skinId).ToString();
			buttonState = ShopPanelButtonState.STATE_BUY;
			buyText.SetActive(true);
			equipText.SetActive(false);

			// For an unowned skin the button buys it, enabled only when PlayerDataHelper says the
			// purchase is affordable.
			if(PlayerDataHelper.instance.CanBuyCharacter(currentSelectedChar, skinId))
			{
				actionButton.interactable = true;
			}
			else
			{
				actionButton.interactable = false;
			}
		}


	}

	/// <summary>
	/// One button serves both actions; the mode stored by the last SelectSkin decides which one
	/// runs.
	/// </summary>
	public void UniversalButtonAction()
	{
		switch (buttonState)
		{
			case ShopPanelButtonState.STATE_BUY:
				BuyCharacter();
				break;
			case ShopPanelButtonState.STATE_EQUIP:
				EquipCharacter();
				break;
			default:
				break;
		}
	}

	public void EquipCharacter()
	{
		UIMenuController.instance.LoadCharacter(currentSelectedChar, currentSelectedSkin);
		// Re-running SelectSkin after each action updates the currency texts and turns a
		// just-bought skin into an equip option.
		SelectSkin(currentSelectedSkin);
	}

	public void BuyCharacter()
	{
		PlayerDataHelper.instance.BuyCharacter(currentSelectedChar, currentSelectedSkin);
		SelectSkin(currentSelectedSkin);
	}

	public void SetCash()
	{
		money.text = PlayerDataHelper.instance.Gold.ToString();
		crystals.text = PlayerDataHelper.instance.Crystals.ToString();
	}

	/// <summary>
	/// Any previous preview is destroyed first, so only one preview exists. A -1 in playerId or
	/// skinId falls back to the equipped player and skin. hatId -1 adds no hat, and weaponId -1
	/// uses the current weapon. For example, (-1, -1, -1, -1) shows the equipped character with the
	/// current weapon and no hat.
	/// </summary>
	private void LoadEquippedCharacter(int playerId, int skinId, int hatId, int weaponId)
	{
		Vector3 characterPosition = new Vector3(0, 1.1f, -6.8f);
		Vector3 characterRotation = new Vector3(0, 210, 0);

		if(character != null)
		{
			Destroy(character);
		}

		int currentPlayer;
		int currentSkin;
		
		if(playerId == -1 || skinId == -1)
		{
			currentPlayer = PlayerDataHelper.instance.CurrentPlayer;
			currentSkin = PlayerDataHelper.instance.CurrentPlayerSkin;
		}
		else
		{
			currentPlayer = playerId;
			currentSkin = skinId;
		}

		character = Instantiate(PlayerDataHelper.instance.GetPlayerShopSkinPrefab(currentPlayer, currentSkin), characterPosition, Quaternion.Euler(characterRotation));

		if(hatId != -1)
		{
			hatId = PlayerDataHelper.instance.CheckIfHatRandom(hatId);
			Transform hatSlot = character.GetComponent<CharacterSlots>().hatSlot;
			GameObject hatPrefab = PlayerDataHelper.instance.GetHatPrefab(hatId);
			if(hatPrefab != null)
			{
				GameObject hat = Instantiate(hatPrefab, hatSlot.position, hatSlot.rotation);
				hat.transform.SetParent(hatSlot);
			}
		}

		if(weaponId == -1)
		{
			weaponId = PlayerDataHelper.instance.GetCurrentWeaponId;
		}

		Transform newWeaponSlot = character.GetComponent<CharacterSlots>().weaponSlot;
		GameObject weaponGO = Instantiate(PlayerDataHelper.instance.GetWeaponPrefab(weaponId), newWeaponSlot.position, newWeaponSlot.rotation);
		weaponGO.transform.SetParent(newWeaponSlot);

		Animator animator = character.GetComponent<Animator>();
		// The animator receives the weapon ID as a float, so the pose follows the weapon actually
		// attached.
		animator.SetFloat("SelectedWeapon", weaponId);
	}
}

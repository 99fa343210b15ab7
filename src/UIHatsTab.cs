/*
 * Runs the hat shop tab. On enable it selects the equipped hat. SelectHat then fills in the name,
 * crystal price, image, stat sliders and percentage labels, and decides whether the single action
 * button buys or equips. It records that choice in buttonState and currentSelected, so
 * UniversalButtonAction, BuyHat and EquipHat act on whatever SelectHat last showed. After a buy or
 * an equip the hat is reselected so the panel shows its new ownership, and "UpgradeHat" is raised
 * for other listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIHatsTab : MonoBehaviour {

    // References to UI fields on hats tab
    public Text money;
    public Text crystals;
    public Text hatName;
    public Text hatPriceCrystals;
    public Image hatImage;
    public Button buyButton;
    public List<Sprite> hatsImages;

    public Slider damageBonusSlider;
    public Slider ammoBonusSlider;
    public Slider reloadBonusSlider;
    public Slider shootingBonusSlider;

    public Slider damageBonusSliderNew;
    public Slider ammoBonusSliderNew;
    public Slider reloadBonusSliderNew;
    public Slider shootingBonusSliderNew;

    public Toggle randomHatToggle;

    public GameObject actionButtonBuyImage;
    public GameObject actionButtonEquipImage;

    public Text dmgMod;
    public Text ammoMod;
    public Text speedMod;
    public Text reloadMod;

    /// <summary>
    /// Set only by SelectHat; UniversalButtonAction reads it to choose between BuyHat and EquipHat.
    /// </summary>
    ShopPanelButtonState buttonState;

    /// <summary>
    /// Id of the hat on display; it also indexes hatsImages, so it must be a valid index into that
    /// list.
    /// </summary>
    int currentSelected;

    public GameObject mainTab;

    private void OnEnable()
    {
        // Opening on the equipped hat means the button starts dimmed in its equipped state.
        currentSelected = PlayerDataHelper.instance.GetCurrentHatId;   

        SelectHat(currentSelected);
        EventManager.TriggerEvent("UpgradeHat");

        // Assigning isOn raises the toggle's onValueChanged when the value actually changes, so
        // any listener wired to it runs here too.
        randomHatToggle.isOn = PlayerDataHelper.instance.IsRandomHat;
    }

    // Selects new hat and shows relative info
    public void SelectHat(int id)
    {
        // Get src value for color
        int src_dmg = PlayerDataHelper.instance.GetHatDamageBonus(0);
        int src_ammo = PlayerDataHelper.instance.GetHatAmmoBonus(0);
        int src_speed = PlayerDataHelper.instance.GetHatShootingBonus(0);
        int src_reload = PlayerDataHelper.instance.GetHatReloadBonus(0);

        // Labels start yellow and turn green only in the not-bought branch, when the index-1 bonus
        // is larger than the index-0 one.
        dmgMod.color = Color.yellow;
        ammoMod.color = Color.yellow;
        speedMod.color = Color.yellow;
        reloadMod.color = Color.yellow;

        // SetCash also refreshes the base sliders from the index-0 bonuses.
        SetCash();
        currentSelected = id;

        hatName.text = PlayerDataHelper.instance.GetHatName(id);
        hatPriceCrystals.text = PlayerDataHelper.instance.GetHatPriceCrystals(id).ToString();
        // hatsImages must be ordered by hat id.
        hatImage.sprite = hatsImages[id];

        actionButtonBuyImage.SetActive(false);
        actionButtonEquipImage.SetActive(false);

        // Stays 1 for a usable button; 0.6 dims the button's images whenever the button is made
        // non-interactable.
        float alpha = 1.0f;

        if (PlayerDataHelper.instance.HatBought(id))
        {
            // Owned hats display a price of zero.
            hatPriceCrystals.text = "0";

            // If we selected current hat -> disabled buy button and button im with diferent alpha setup
            buttonState = ShopPanelButtonState.STATE_EQUIP;
            actionButtonEquipImage.SetActive(true);
            if (PlayerDataHelper.instance.GetCurrentHatId == id)
            {
                buyButton.interactable = false;
                alpha = 0.6f;
            }
            else
            {
                buyButton.interactable = true;
            }

            // Owned hats show no "new" bonus bars.
            damageBonusSliderNew.value = 0;
            ammoBonusSliderNew.value = 0;
            reloadBonusSliderNew.value = 0;
            shootingBonusSliderNew.value = 0;
        }
        else
        {
            buttonState = ShopPanelButtonState.STATE_BUY;
            actionButtonBuyImage.SetActive(true);

            // CanBuyHat only sets whether the button can be pressed; the purchase itself goes
            // through BuyHat.
            if (PlayerDataHelper.instance.CanBuyHat(id))
            {
                buyButton.interactable = true;
            }
            else
            {
                buyButton.interactable = false;
                alpha = 0.6f;
            }

            damageBonusSliderNew.value = PlayerDataHelper.instance.GetHatDamageBonus(1);
            ammoBonusSliderNew.value = PlayerDataHelper.instance.GetHatAmmoBonus(1);
            reloadBonusSliderNew.value = PlayerDataHelper.instance.GetHatReloadBonus(1);
            shootingBonusSliderNew.value = PlayerDataHelper.instance.GetHatShootingBonus(1);

            // Get compare value for color
            int nextdmg = PlayerDataHelper.instance.GetHatDamageBonus(1);
            int nextammo = PlayerDataHelper.instance.GetHatAmmoBonus(1);
            int nextspeed = PlayerDataHelper.instance.GetHatShootingBonus(1);
            int nextreload = PlayerDataHelper.instance.GetHatReloadBonus(1);

            // The shown value switches to the larger one only when it is larger. Example: index-0
            // damage 10 and index-1 damage 15 give a green "+15%", while 8 against 10 stays a
            // yellow "+10%".
            if (nextdmg > src_dmg)
            {
                src_dmg = nextdmg;
                dmgMod.color = Color.green;
            }
            if (nextammo > src_ammo)
            {
                src_ammo = nextammo;
                ammoMod.color = Color.green;
            }
            if (nextspeed > src_speed)
            {
                src_speed = nextspeed;
                speedMod.color = Color.green;
            }
            if (nextreload > src_reload)
            {
                src_reload = nextreload;
                reloadMod.color = Color.green;
            }
        }

        dmgMod.text = "+" + src_dmg.ToString() + "%";
        ammoMod.text = "+" + src_ammo.ToString() + "%";
        speedMod.text = "+" + src_speed.ToString() + "%";
        reloadMod.text = "+" + src_reload.ToString() + "%";

        // Setup buy button
        Image[] images = buyButton.transform.GetComponentsInChildren<Image>(true);
        for (int i = 0; i < images.Length; ++i)
        {
            Color tmpcolor = images[i].color;
            tmpcolor.a = alpha;
            images[i].color = tmpcolor;
        }
    }

    public void EquipHat()
    {
        // Equipping a specific hat turns random mode off and saves that. The toggle is unchecked
        // to match.
        SetHatRandom(false);
        randomHatToggle.isOn = false;

        // The hat is loaded first, then reselected, so the panel is refreshed after the load.
        UIMenuController.instance.LoadHat(currentSelected);
        SelectHat(currentSelected);

        EventManager.TriggerEvent("UpgradeHat");
        // After equipping, the shop returns to its main tab.
        UIMenuController.instance.SelectShopTab(mainTab);
    }

    public void BuyHat()
    {
        // If the purchase succeeds, the reselect finds the hat bought and turns the button into
        // equip mode.
        PlayerDataHelper.instance.BuyHat(currentSelected);
        SelectHat(currentSelected);

        EventManager.TriggerEvent("UpgradeHat");
    }

    public void UniversalButtonAction()
    {
        // A state other than BUY or EQUIP does nothing.
        switch (buttonState)
        {
            case ShopPanelButtonState.STATE_BUY:
                BuyHat();
                break;
            case ShopPanelButtonState.STATE_EQUIP:
                EquipHat();
                break;
        }
    }

    public void SetCash()
    {
        // Shows the stored balances, without any in-level earnings.
        money.text = PlayerDataHelper.instance.Gold.ToString();
        crystals.text = PlayerDataHelper.instance.Crystals.ToString();

        // Set values in sliders
        damageBonusSlider.value = PlayerDataHelper.instance.GetHatDamageBonus(0);
        ammoBonusSlider.value = PlayerDataHelper.instance.GetHatAmmoBonus(0);
        reloadBonusSlider.value = PlayerDataHelper.instance.GetHatReloadBonus(0);
        shootingBonusSlider.value = PlayerDataHelper.instance.GetHatShootingBonus(0);
    }

    public void SetHatRandom(bool isRand)
    {
        // Saved at once through StorePlayerData, not only when the tab closes.
        PlayerDataHelper.instance.IsRandomHat = isRand;
        PlayerData.instance.StorePlayerData();
    }
}

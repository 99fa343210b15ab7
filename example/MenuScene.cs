// Scene 0, the menu: its panels, shop tabs, rewards, achievements and notifications as the real scene holds them.
using System;
using System.Collections.Generic;
using Datamodel;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class MenuScene
{
	/// <summary>
	/// Set by Build before any helper runs: Panel needs menu and canvas, the shop tabs read cash
	/// and catalog, and Btn reads menu when a button is pressed.
	/// </summary>
	static UIMenuController menu;
	static GameObject canvas;
	static UIShopCash cash;
	static Catalog catalog;

	/// <summary>
	/// The order matters: cash must exist before the shop tabs copy its texts, menu.panels before
	/// any Panel call, and ShopPanel before Notifications, which reads menu.shopTabs[2].
	/// </summary>
	public static void Build()
	{
		// Shared with GameScene through its statics, so the level prefabs are built once whichever
		// scene loads first.
		GameObject levels = GameScene.LevelsPrefab();
		PlayerDataHelper data = PlayerDataHelper.instance;
		if (data == null)
		{
			GameObject kept = SceneKit.Obj("PlayerData");
			kept.AddComponent<PlayerData>();
			data = kept.AddComponent<PlayerDataHelper>();
			data.levels = levels;
		}
		if (GlobalGameController.instance == null)
			SceneKit.Obj("GlobalGameController").AddComponent<GlobalGameController>();
		if (AdManager.instance == null)
			SceneKit.Obj("AdManager").AddComponent<AdManager>();
		// The catalog's lists set how many character, hat, weapon and booster buttons the shop
		// tabs make.
		catalog = data.Catalog;

		GameObject root = SceneKit.Obj("Menu");
		root.AddComponent<AudioSource>();
		RandomizedSound sounds = root.AddComponent<RandomizedSound>();
		sounds.groups = new List<SoundGroup>();
		// Six sound groups, each holding the single clip at Sounds/ plus its name.
		foreach (string group in new[] { "ButtonPress", "BackButton", "ChestOpen", "ChestReward", "HorseUpgrade", "CrystalExchange" })
			sounds.groups.Add(new SoundGroup { name = group, clips = new List<AudioClip> { Resources.Load<AudioClip>("Sounds/" + group) } });
		root.AddComponent<UISoundController>();
		menu = root.AddComponent<UIMenuController>();
		menu.characterPreview = SceneKit.Obj("CharacterPreview").AddComponent<UIShopPanelCharacter>();
		SceneKit.Obj("SocialController").AddComponent<SocialController>();

		BoxController box = root.AddComponent<BoxController>();
		box.adsChest = Chest(50f, 15f, 15f, 10f, 10f); // crystals last: the first ads chest rolls 100
		// These chances also total 100: 40 + 20 + 15 + 15 + 10.
		box.dailyChest = Chest(40f, 20f, 15f, 15f, 10f);
		box.crystalSprite = SceneKit.Sprite("Crystal");

		canvas = SceneKit.Ui("Canvas", null);
		canvas.AddComponent<Canvas>();
		cash = canvas.AddComponent<UIShopCash>();
		cash.money = SceneKit.Text("Gold", canvas);
		cash.crystals = SceneKit.Text("Crystals", canvas);

		AchievementController achievements = root.AddComponent<AchievementController>();
		achievements.bannerParent = canvas.transform;
		achievements.bannerPrefab = Banner();

		// One slot per PanelEnum value, filled by Panel and indexed by the enum's integer value.
		menu.panels = new GameObject[Enum.GetValues(typeof(PanelEnum)).Length];
		BasePanel(root.AddComponent<MenuRewardsManager>());
		ChestPanel();
		LevelPanels(levels);
		ShopPanel();
		AchievementsPanel();
		SceneKit.Text("Loading", Panel(PanelEnum.LoadingPanel), "LOADING...");
		Notifications();
	}

	// ---------- Panels ----------

	static void BasePanel(MenuRewardsManager rewards)
	{
		GameObject panel = Panel(PanelEnum.BaseButtonsPanel);
		Open("Play", panel, PanelEnum.LevelsPanel);
		Open("Shop", panel, PanelEnum.ShopPanel);
		Open("Achievements", panel, PanelEnum.AchievementsPanel);

		// The chest sound replaces the usual button sound, and the button starts non-interactable.
		rewards.dailyRewardButton = Btn("DailyReward", panel, rewards.GetDailyReward, ChestSound);
		rewards.dailyRewardButton.interactable = false;
		rewards.dailyRewardButton.gameObject.AddComponent<UIPulsate>();
		rewards.dailyRewardText = SceneKit.Text("DailyRewardTimer", rewards.dailyRewardButton.gameObject);
		rewards.adsRewardButton = Btn("AdReward", panel, rewards.ShowAd, ChestSound).gameObject;

		Btn("Login", panel, () => SocialController.Instance.Login());
		Btn("SocialAchievements", panel, () => SocialController.Instance.ShowAchievements());
		Btn("Leaderboard", panel, () => SocialController.Instance.ShowLeaderBoard());

		UILevelInfinite endless = panel.AddComponent<UILevelInfinite>();
		// The name matches the levelName that GameScene gives the infinite level.
		endless.infiniteButton = Btn("Endless", panel, () => menu.StartLevel("LevelInfinite"));
		endless.notifyImage = SceneKit.Image("EndlessLocked", endless.infiniteButton.gameObject).gameObject;
		endless.activeInfButtonSprite = SceneKit.Sprite("EndlessOn");
		endless.inactiveInfButtonSprite = SceneKit.Sprite("EndlessOff");

		SceneKit.Text("Tip", panel).gameObject.AddComponent<UIRandomTip>();
	}

	static void ChestPanel()
	{
		GameObject panel = Panel(PanelEnum.ChestPanel);
		BoxOpenPanel chest = panel.AddComponent<BoxOpenPanel>();
		chest.boxImage = SceneKit.Image("Chest", panel);
		chest.rewardImage = SceneKit.Image("RewardImage", panel);
		chest.rewardNameText = SceneKit.Text("Reward", panel);
		chest.closedChest = SceneKit.Sprite("ChestClosed");
		chest.openedChest = SceneKit.Sprite("ChestOpened");
		Btn("Collect", panel, chest.GetReward);
	}

	static void LevelPanels(GameObject levels)
	{
		GameObject panel = Panel(PanelEnum.LevelsPanel);
		UIFillLevelsList list = SceneKit.Ui("LevelList", panel).AddComponent<UIFillLevelsList>();
		list.levelList = levels;
		list.levelPrefab = LevelEntry();
		list.activeSand = SceneKit.Sprite("SandOpen");
		list.inactiveSand = SceneKit.Sprite("SandLocked");
		list.activeCanyon = SceneKit.Sprite("CanyonOpen");
		list.inactiveCanyon = SceneKit.Sprite("CanyonLocked");
		list.activeCave = SceneKit.Sprite("CaveOpen");
		list.inactiveCave = SceneKit.Sprite("CaveLocked");
		Back(panel, PanelEnum.BaseButtonsPanel);

		panel = Panel(PanelEnum.LevelStartPanel);
		UILevelStartPanel start = panel.AddComponent<UILevelStartPanel>();
		start.levelText = SceneKit.Text("Level", panel);
		start.bossImage = SceneKit.Image("Boss", panel);
		start.collectedText = SceneKit.Text("BossCollected", panel, "BOSS REWARD COLLECTED").gameObject;
		start.rewardText = SceneKit.Text("BossReward", panel);
		start.missionList = SceneKit.Ui("Missions", panel);
		start.missionItemPrefab = MissionItem();
		start.levels = levels;
		// One sprite per level child, 11 in all; slot i gets Boss(i+1), matching Level(i+1) and
		// its Boss prefab of the same number.
		start.bossImages = new Sprite[levels.transform.childCount];
		for (int i = 0; i < start.bossImages.Length; i++)
			start.bossImages[i] = SceneKit.Sprite("Boss" + (i + 1));
		Btn("Start", panel, menu.StartLevel);
		Back(panel, PanelEnum.LevelsPanel);
	}

	static void ShopPanel()
	{
		GameObject shop = Panel(PanelEnum.ShopPanel);
		string[] names = { "Characters", "Hats", "Weapons", "Boosters", "CrystalShop" };
		GameObject[] tabs = menu.shopTabs = new GameObject[names.Length];
		for (int i = 0; i < tabs.Length; i++)
		{
			// Only the first tab, Characters, starts active.
			GameObject tab = tabs[i] = SceneKit.Panel(names[i] + "Panel", shop, i == 0);
			int pose = (int)(names[i] == "Weapons" ? ShopAnimationState.ANIM_WEAPON : ShopAnimationState.ANIM_DEFAULT);
			// tab and pose are declared inside the loop body, so each lambda keeps its own; using
			// i inside the lambda would see the shared loop variable after the loop, when it is 5.
			Button button = Btn(names[i], shop, () => { menu.characterPreview.SetAnimationState(pose); menu.SelectShopTab(tab); });
			button.gameObject.AddComponent<EventTrigger>();
			button.gameObject.AddComponent<ButtonHighlightChild>().childImages.Add(button.GetComponent<Image>());
		}
		// Tab indexes are fixed by names: Hats gets the Characters tab as its main tab, and
		// Notifications finds TutorialShop on index 2, Weapons.
		CharactersTab(tabs[0]);
		HatsTab(tabs[1], tabs[0]);
		WeaponsTab(tabs[2]);
		BoostersTab(tabs[3]);
		CrystalsTab(tabs[4]);
		Back(shop, PanelEnum.BaseButtonsPanel);
	}

	static void CharactersTab(GameObject tab)
	{
		UICharactersTab characters = tab.AddComponent<UICharactersTab>();
		tab.AddComponent<CharactersShopTab>().tab = CharactersShopTab.CustomizationTab.Player;
		characters.money = cash.money;
		characters.crystals = cash.crystals;
		characters.characterPrice = SceneKit.Text("CharacterPrice", tab);
		characters.characterPriceCrystals = SceneKit.Text("CharacterPriceCrystals", tab);
		characters.actionButton = ActionButton(tab, characters.UniversalButtonAction, out characters.buyText, out characters.equipText);
		int skins = 0;
		for (int i = 0; i < catalog.characters.Count; i++)
		{
			// A per-iteration copy, so each button selects its own character rather than the final
			// value of i.
			int id = i;
			Btn(catalog.characters[i].name, tab, () => characters.SelectCharacter(id));
			// One Skin button per skin of the character with the most: skin counts of 2, 4 and 3
			// give buttons Skin0 to Skin3.
			skins = Math.Max(skins, catalog.characters[i].skins.Count);
		}
		for (int i = 0; i < skins; i++)
		{
			int skin = i;
			Btn("Skin" + i, tab, () => characters.SelectSkin(skin));
		}
	}

	static void HatsTab(GameObject tab, GameObject mainTab)
	{
		UIHatsTab hats = tab.AddComponent<UIHatsTab>();
		tab.AddComponent<CharactersShopTab>().tab = CharactersShopTab.CustomizationTab.Hat;
		hats.mainTab = mainTab;
		hats.money = cash.money;
		hats.crystals = cash.crystals;
		hats.hatName = SceneKit.Text("HatName", tab);
		hats.hatPriceCrystals = SceneKit.Text("HatPrice", tab);
		hats.hatImage = SceneKit.Image("HatImage", tab);
		hats.buyButton = ActionButton(tab, hats.UniversalButtonAction, out hats.actionButtonBuyImage, out hats.actionButtonEquipImage);
		hats.damageBonusSlider = SceneKit.Slider("DamageBonusBar", tab, 100f);
		hats.ammoBonusSlider = SceneKit.Slider("AmmoBonusBar", tab, 100f);
		hats.reloadBonusSlider = SceneKit.Slider("ReloadBonusBar", tab, 100f);
		hats.shootingBonusSlider = SceneKit.Slider("SpeedBonusBar", tab, 100f);
		hats.damageBonusSliderNew = SceneKit.Slider("DamageBonusNewBar", tab, 100f);
		hats.ammoBonusSliderNew = SceneKit.Slider("AmmoBonusNewBar", tab, 100f);
		hats.reloadBonusSliderNew = SceneKit.Slider("ReloadBonusNewBar", tab, 100f);
		hats.shootingBonusSliderNew = SceneKit.Slider("SpeedBonusNewBar", tab, 100f);
		hats.dmgMod = SceneKit.Text("DamageBonus", tab);
		hats.ammoMod = SceneKit.Text("AmmoBonus", tab);
		hats.speedMod = SceneKit.Text("SpeedBonus", tab);
		hats.reloadMod = SceneKit.Text("ReloadBonus", tab);
		hats.randomHatToggle = SceneKit.Toggle("RandomHat", tab, hats.SetHatRandom);
		hats.hatsImages = new List<Sprite>();
		Image glow = SceneKit.Image("HatGlow", tab);
		// hatsImages, the buttons' hatId and the selected id all follow the catalog order; every
		// hat button shares the one glow image.
		for (int i = 0; i < catalog.hats.Count; i++)
		{
			int id = i;
			hats.hatsImages.Add(catalog.hats[i].hatChestSprite);
			HatButton hat = Btn("Hat" + catalog.hats[i].name, tab, () => hats.SelectHat(id)).gameObject.AddComponent<HatButton>();
			hat.hatId = i;
			hat.glowImage = glow;
		}
	}

	static void WeaponsTab(GameObject tab)
	{
		UIWeaponsTab weapons = tab.AddComponent<UIWeaponsTab>();
		TutorialShop tutorial = tab.AddComponent<TutorialShop>();
		tab.AddComponent<CharactersShopTab>().tab = CharactersShopTab.CustomizationTab.Weapon;
		weapons.weaponName = SceneKit.Text("WeaponName", tab);
		weapons.weaponLevel = SceneKit.Text("WeaponLevel", tab);
		weapons.weaponPriceGold = SceneKit.Text("WeaponPriceGold", tab);
		weapons.weaponPriceCrystals = SceneKit.Text("WeaponPriceCrystals", tab);
		weapons.actionButton = ActionButton(tab, weapons.UniversalButtonAction, out weapons.buyText, out weapons.equipText);

		GameObject help = tutorial.shopTutorialPanel = SceneKit.Panel("ShopTutorialPanel", tab);
		SceneKit.Text("ShopTutorial", help, "UPGRADE YOUR GUN: PICK IT AND BUY ITS NEXT LEVEL");
		// Hides only the tutorial panel; the weapons tab stays open.
		Btn("GotIt", help, () => help.SetActive(false));

		GameObject icons = SceneKit.Ui("WeaponBoost", tab);
		icons.AddComponent<WeaponBoostBonus>().weaponsObject = icons;
		// For each weapon, one select button and one boost icon, in catalog order.
		for (int i = 0; i < catalog.weapons.Count; i++)
		{
			int id = i;
			Btn(catalog.weapons[i].name, tab, () => weapons.SelectWeapon(id));
			SceneKit.Image(catalog.weapons[i].name + "Boost", icons);
		}
	}

	static void BoostersTab(GameObject tab)
	{
		foreach (BoosterInfo booster in catalog.boosters)
		{
			GameObject go = SceneKit.Ui(booster.type.ToString(), tab);
			UIBoosterItem item = go.AddComponent<UIBoosterItem>();
			item.bonusItem = booster.type;
			item.priceText = SceneKit.Text(booster.type + "Price", go);
			item.actionButton = Btn("Buy" + booster.type, go, item.UpgradeBooster);
			item.cashPriceImage = SceneKit.Image("GoldIcon", go);
			item.crystalPriceImage = SceneKit.Image("CrystalIcon", go);
			// One star per level above the first: a booster with 4 levels gets 3 stars. A booster
			// with no levels would give a negative array size.
			item.starImages = Stars(go, booster.levels.Count - 1, false);
			item.activeStar = SceneKit.Sprite("StarOn");
			item.inactiveStar = SceneKit.Sprite("StarOff");
		}
		GameObject shoe = SceneKit.Ui("Horseshoe", tab);
		UIHorseShoeItem horseshoe = shoe.AddComponent<UIHorseShoeItem>();
		horseshoe.horseshoeMessage = SceneKit.Text("HorseshoeMessage", shoe);
		horseshoe.starImages = Stars(shoe, 3, false);
		horseshoe.activeStar = SceneKit.Sprite("StarOn");
		horseshoe.inactiveStar = SceneKit.Sprite("StarOff");
	}

	static void CrystalsTab(GameObject tab)
	{
		UICrystalShop shop = tab.AddComponent<UICrystalShop>();
		shop.exchange1 = Exchange(shop, tab, 1);
		shop.exchange10 = Exchange(shop, tab, 10);
		shop.exchange50 = Exchange(shop, tab, 50);
		// Price i labels pack i, so there must be at least as many prices as
		// InAppPurchasing.crystalPacks entries.
		string[] prices = { "$0.99", "$3.99", "$6.99" };
		for (int i = 0; i < InAppPurchasing.crystalPacks.Length; i++)
		{
			int quantity = InAppPurchasing.crystalPacks[i];
			Button buy = Btn("Buy" + quantity, tab, () => shop.BuyCrystals(quantity));
			// The price set in the editor; CrystalsPrice puts the store's in its place when it has one.
			Text price = SceneKit.Text("Price" + quantity, buy.gameObject, prices[i]);
			// FromJsonOverwrite writes quantity into the new component's serialized field, public
			// or [SerializeField]; a 10-crystal pack gives {"quantity":10}.
			JsonUtility.FromJsonOverwrite("{\"quantity\":" + quantity + "}", price.gameObject.AddComponent<CrystalsPrice>());
		}
	}

	static void AchievementsPanel()
	{
		GameObject panel = Panel(PanelEnum.AchievementsPanel);
		UIAchievementPanel list = panel.AddComponent<UIAchievementPanel>();
		list.achievementRoot = SceneKit.Ui("AchievementList", panel);
		list.achievementPrefab = AchievementItem();
		Back(panel, PanelEnum.BaseButtonsPanel);
	}

	// The notification overlay and the popups that post to it when their conditions hold.
	static void Notifications()
	{
		GameObject panel = SceneKit.Panel("NotificationPanel", canvas);
		UINotification notification = panel.AddComponent<UINotification>();
		notification.image = SceneKit.Image("NotificationImage", panel);
		notification.text = SceneKit.Text("Notification", panel);
		Btn("CloseNotification", panel, notification.CloseNotification);

		NotificationPopup welcome = Popup("WelcomePopup", panel, "WELCOME, COWBOY! HERE IS 500 CASH FOR YOUR FIRST GUN.");
		// Shown only while the WelcomeGift param is 0; the listener sets it, so the gift is given
		// once.
		welcome.popupParamsConditions = new[] { new VariableStorage { variableId = "WelcomeGift", value = 0 } };
		// TutorialShop sits on the Weapons tab itself, so tutorial.gameObject below is that tab.
		TutorialShop tutorial = menu.shopTabs[2].GetComponent<TutorialShop>();
		welcome.notificationEvent.AddListener(() =>
		{
			welcome.AddCash(500);
			welcome.SetParamActivated("WelcomeGift");
			tutorial.ActivateTutorial();
			// After the cash and the tutorial, the shop opens on its Weapons tab.
			menu.SelectPanel(menu.panels[(int)PanelEnum.ShopPanel]);
			menu.SelectShopTab(tutorial.gameObject);
		});

		NotificationPopup chestTip = Popup("ChestTipPopup", panel, "COME BACK EVERY 5 HOURS FOR A FREE CHEST!");
		// Needs both variables: ChestOpened at 1 and ChestTip still 0. The listener marks
		// ChestTip, which ends the second condition.
		chestTip.popupVariablesConditions = new[] { new VariableStorage { variableId = "ChestOpened", value = 1 }, new VariableStorage { variableId = "ChestTip", value = 0 } };
		chestTip.notificationEvent.AddListener(() => chestTip.SetVariableActivated2("ChestTip"));
	}

	static NotificationPopup Popup(string name, GameObject panel, string text)
	{
		// The popup object hangs on the canvas, not on the notification panel it posts to; its
		// sprite shares its name.
		NotificationPopup popup = SceneKit.Ui(name, canvas).AddComponent<NotificationPopup>();
		popup.notificationPanel = panel;
		popup.notificationImage = SceneKit.Sprite(name);
		popup.notificationText = text;
		// Empty conditions and a fresh event, which callers fill afterwards.
		popup.popupVariablesConditions = new VariableStorage[0];
		popup.popupParamsConditions = new VariableStorage[0];
		popup.notificationEvent = new UnityEvent();
		return popup;
	}

	// ---------- Prefabs ----------

	// A level list entry: UIFillLevelsList names it after its level; its button opens the mission mask.
	static GameObject LevelEntry()
	{
		GameObject entry = UiAsset<Image>("LevelEntry", null).gameObject;
		entry.AddComponent<UILevelDifficultySelection>().levelName = "Level1";
		UILevelMaskScroll mask = UiAsset<UILevelMaskScroll>("MissionMask", entry);
		// Width is set from the new mask's closedMaskPosition as it stands when the component is
		// added, with height 100.
		mask.GetComponent<RectTransform>().sizeDelta = new Vector2(mask.closedMaskPosition, 100f);
		mask.tableHighlight = UiAsset<Image>("Highlight", entry);
		mask.tableHighlight.enabled = false;
		entry.AddComponent<Button>().onClick.AddListener(mask.OpenMission);
		foreach (LevelDifficulty difficulty in Enum.GetValues(typeof(LevelDifficulty)))
		{
			// Any difficulty other than NORMAL or HARD is labelled "Veteran".
			string name = difficulty == LevelDifficulty.NORMAL ? "Normal" : difficulty == LevelDifficulty.HARD ? "Hard" : "Veteran";
			UIDifficultyButton button = UiAsset<Image>(name, entry).gameObject.AddComponent<UIDifficultyButton>();
			button.levelDifficulty = difficulty;
			button.buttonText = UiAsset<Text>(name + "Text", button.gameObject);
			button.starImage = UiAsset<Image>("Star", button.gameObject);
			button.enabledSprite = SceneKit.Sprite("DifficultyOpen");
			button.disabledSprite = SceneKit.Sprite("DifficultyLocked");
			button.selectedSprite = SceneKit.Sprite("DifficultySelected");
			button.button = button.gameObject.AddComponent<Button>();
			// Choose is the extension below, bound to this button; each copy of the entry keeps
			// listeners to its own buttons.
			button.button.onClick.AddListener(button.Choose);
			button.buttonImage = button.GetComponent<Image>();
		}
		return entry;
	}

	// Bound to the difficulty button itself, so each copy of the entry calls its own entry.
	static void Choose(this UIDifficultyButton button)
	{
		// GetComponentInParent starts at the button and walks up, reaching the
		// UILevelDifficultySelection on its entry.
		button.GetComponentInParent<UILevelDifficultySelection>().SelectDifficulty(button);
	}

	static GameObject MissionItem()
	{
		UIMissionText mission = UiAsset<UIMissionText>("MissionItem", null);
		mission.missionText = UiAsset<Text>("Mission", mission.gameObject);
		mission.cashText = UiAsset<Text>("MissionGold", mission.gameObject);
		mission.crystalsText = UiAsset<Text>("MissionCrystals", mission.gameObject);
		mission.missionCompletedCheckmark = UiAsset<Image>("MissionDone", mission.gameObject);
		return mission.gameObject;
	}

	// Inactive: UIAchievementPanel sets the group id before it shows the copy.
	static GameObject AchievementItem()
	{
		UIAchievementItem item = UiAsset<UIAchievementItem>("Achievement", null);
		GameObject go = item.gameObject;
		go.SetActive(false);
		item.achievementName = UiAsset<Text>("AchievementName", go);
		item.achievementDescription = UiAsset<Text>("AchievementDescription", go);
		item.achievementProgress = UiAsset<Text>("AchievementProgress", go);
		item.statsBonusText = UiAsset<Text>("StatsBonus", go);
		item.statsBonusNameText = UiAsset<Text>("StatsBonusName", go);
		item.progressSlider = UiAsset<Slider>("ProgressBar", go);
		// Built with UiAsset, so each star has a RectTransform inside the prefab.
		item.starsImage = Stars(go, 3, true);
		item.activeStarSprite = SceneKit.Sprite("StarOn");
		item.inactiveStarSprite = SceneKit.Sprite("StarOff");
		return go;
	}

	// The achievement banner prefab, shared by both scenes.
	public static GameObject Banner()
	{
		UIAchievementCompleted banner = UiAsset<UIAchievementCompleted>("AchievementBanner", null);
		// A fixed 600 x 120 banner, which the RectTransform from UiAsset allows.
		banner.GetComponent<RectTransform>().sizeDelta = new Vector2(600f, 120f);
		banner.achievementText = UiAsset<Text>("AchievementCompleted", banner.gameObject);
		return banner.gameObject;
	}

	static BoxDropChance Chest(float gold, float hat, float gun, float horse, float crystal)
	{
		BoxDropChance chest = new BoxDropChance();
		// Drops and chances are paired by index, so both arrays keep the same five-item order.
		BoxDrops[] drops = { BoxDrops.GOLD_DROP, BoxDrops.HAT_DROP, BoxDrops.GUN_UPDATE_DROP, BoxDrops.HORSE_UPDATE_DROP, BoxDrops.CRYSTAL_DROP };
		float[] chances = { gold, hat, gun, horse, crystal };
		for (int i = 0; i < drops.Length; i++)
			chest.droppedItems.Add(new BoxDropItem { item = drops[i], dropChance = chances[i] });
		int[] amounts = { 50, 100, 250 };
		// Gold amounts 50, 100 and 250 with chances 50, 35 and 15, totalling 100; each reward
		// sprite is Gold plus its amount.
		float[] amountChances = { 50f, 35f, 15f };
		for (int i = 0; i < amounts.Length; i++)
			chest.goldDropAmounts.Add(new GoldDropAmount { goldAmount = amounts[i], dropChance = amountChances[i], rewardSprite = SceneKit.Sprite("Gold" + amounts[i]) });
		return chest;
	}

	// ---------- Helpers ----------

	static GameObject Panel(PanelEnum which)
	{
		// Stores the panel in its enum slot and returns it; it is named after the enum, and only
		// BaseButtonsPanel starts active.
		return menu.panels[(int)which] = SceneKit.Panel(which.ToString(), canvas, which == PanelEnum.BaseButtonsPanel);
	}

	// Every menu button plays a sound first: the button sound unless it is given another.
	static Button Btn(string name, GameObject parent, UnityAction onClick, UnityAction sound = null)
	{
		// The sound runs before the action; sound ?? PlayButtonSound is chosen at click time,
		// after Build has set menu.
		return SceneKit.Button(name, parent, () => { (sound ?? menu.PlayButtonSound)(); onClick(); });
	}

	static void Open(string name, GameObject parent, PanelEnum panel, UnityAction sound = null)
	{
		// The panel is looked up when clicked, so Play can open LevelsPanel even though
		// LevelPanels builds it later.
		Btn(name, parent, () => menu.SelectPanel(menu.panels[(int)panel]), sound);
	}

	static void Back(GameObject parent, PanelEnum panel)
	{
		// Plays the back sound instead of the usual button sound.
		Open("Back", parent, panel, () => UISoundController.instance.PlayBackButtonSound());
	}

	static void ChestSound()
	{
		UISoundController.instance.PlayOpenChest();
	}

	static Button ActionButton(GameObject tab, UnityAction onClick, out GameObject buy, out GameObject equip)
	{
		Button button = Btn("BuyEquip", tab, onClick);
		// Both labels are children of the button and come back through the out parameters for the
		// tab to show or hide.
		buy = SceneKit.Text("BuyText", button.gameObject, "BUY").gameObject;
		equip = SceneKit.Text("EquipText", button.gameObject, "EQUIP").gameObject;
		return button;
	}

	static Button Exchange(UICrystalShop shop, GameObject tab, int crystals)
	{
		// The exchange runs before its sound; crystals is a parameter, so each button keeps its
		// own amount.
		return Btn("Exchange" + crystals, tab, () => { shop.Exchange(crystals); shop.PlayCrystalExchange(); });
	}

	static Image[] Stars(GameObject parent, int count, bool asset)
	{
		Image[] stars = new Image[count];
		// With a count of 0 the array is empty and no stars are made.
		for (int i = 0; i < count; i++)
			stars[i] = asset ? UiAsset<Image>("Star" + i, parent) : SceneKit.Image("Star" + i, parent);
		return stars;
	}

	// A UI part of a prefab.
	static T UiAsset<T>(string name, GameObject parent) where T : Component
	{
		GameObject go = SceneKit.Prefab(name, parent);
		// Adding RectTransform turns the object's Transform into one, which the UI components and
		// the sizeDelta set in LevelEntry and Banner need.
		go.AddComponent<RectTransform>();
		return go.AddComponent<T>();
	}
}

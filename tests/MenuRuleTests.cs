/*
 * Checks menu rules by driving the menu scene: which currency boosters and shops charge, what
 * chests pay, hat and weapon bonuses, achievements, the daily-reward countdown and notification
 * popups. Each test sets state through the singletons and saved variables, clicks tabs and buttons
 * by name, then asserts on label texts, button states, and gold and crystal balances. The chest
 * helpers fix what a chest can drop and arm it before it is opened.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuRuleTests : MenuTest
{
	/// <summary>
	/// Expression-bodied, so each read fetches the current instance again and still works after a
	/// scene load replaces it.
	/// </summary>
	static PlayerData S => PlayerData.instance;
	static BoxController Box => BoxController.instance;

	/// <summary>
	/// Every chest built here also carries one gold amount of 100 at chance 100, so a gold reward
	/// has a fixed base; with one level opened it pays 110.
	/// </summary>
	static BoxDropChance Chest(params (BoxDrops item, float chance)[] drops)
	{
		BoxDropChance chest = new BoxDropChance();
		foreach (var d in drops)
			chest.droppedItems.Add(new BoxDropItem { item = d.item, dropChance = d.chance });
		chest.goldDropAmounts.Add(new GoldDropAmount { goldAmount = 100, dropChance = 100f });
		return chest;
	}

	/// <summary>
	/// Only the reward text is kept, for example "110 CASH!" or "10 CRYSTAL!".
	/// </summary>
	static string Open()
	{
		Box.OpenChest(out _, out string reward, out _);
		return reward;
	}

	/// <summary>
	/// ChestOpened is written before SetDailyChestReward. The default of 1 gives the ordinary
	/// outcome, and the single drop at chance 100 makes it certain; the first-chest test passes 0
	/// instead.
	/// </summary>
	static void Daily(BoxDrops drop, int chestOpened = 1)
	{
		D.SetVariable("ChestOpened", chestOpened);
		Box.dailyChest = Chest((drop, 100f));
		Box.SetDailyChestReward();
	}

	/// <summary>
	/// Row 1: level 0 costs 200 gold and 199 is one short. Rows 2 and 3: level 3 costs 10 crystals,
	/// so 10 buys it down to 0 and 9 is refused.
	/// </summary>
	[Theory]
	[InlineData(0, 199, 50, "200", false, 199, 50)]
	[InlineData(3, 900, 10, "10", true, 900, 0)]
	[InlineData(3, 900, 9, "10", true, 900, 9)]
	public void Booster_ChargedInShownCurrency_RefusedWhenShort(int level, int gold, int crystals, string price, bool crystalIcon, int goldAfter, int crystalsAfter)
	{
		S.boosterLevels[0] = level;
		D.Gold = gold;
		D.Crystals = crystals;
		Tab("Boosters");
		Assert.Equal(price, Text("SpeedUpPrice"));
		Assert.Equal(crystalIcon, Get<Image>("SpeedUp/CrystalIcon") != null);
		Assert.Equal(!crystalIcon, Get<Image>("SpeedUp/GoldIcon") != null);
		// A purchase is expected only when a row's balances change, so the button must be on
		// exactly in those rows.
		bool bought = goldAfter != gold || crystalsAfter != crystals;
		Assert.Equal(bought, On("BuySpeedUp"));
		// Calling UpgradeBooster directly, even while the button is off, checks that the method
		// itself refuses a short balance rather than relying on the disabled button.
		Get<UIBoosterItem>("SpeedUp").UpgradeBooster();
		Assert.Equal((goldAfter, crystalsAfter), (D.Gold, D.Crystals));
		Assert.Equal(bought ? level + 1 : level, D.GetBoosterLevel(BonusItemType.SpeedUp));
	}

	/// <summary>
	/// Gold stays at 5000 in every row, so the 30 price can only come from crystals; 29 is one
	/// short.
	/// </summary>
	[Theory]
	[InlineData("Characters", "Cowgirl,Skin1", 30)]
	[InlineData("Characters", "Cowgirl,Skin1", 29)]
	[InlineData("Weapons", "Rocket", 30)]
	[InlineData("Weapons", "Rocket", 29)]
	public void Shops_ChargeCrystalPriceNotGold_RefuseWhenShort(string tab, string select, int crystals)
	{
		D.Gold = 5000;
		D.Crystals = crystals;
		Tab(tab);
		// A comma-separated selection is clicked in order, for example the character and then its
		// skin.
		foreach (string button in select.Split(','))
			Click(button);
		bool affordable = crystals >= 30;
		Assert.Equal(affordable, On(tab + "Panel/BuyEquip"));
		if (affordable)
			Click(tab + "Panel/BuyEquip");
		Assert.Equal((5000, affordable ? crystals - 30 : crystals), (D.Gold, D.Crystals));
	}

	[Fact]
	public void Chest_FirstChestGivesTenCrystalsWhateverTheDrop()
	{
		// With ChestOpened at 0, the first open pays 10 crystals although the only drop is gold.
		// The second open pays ordinary cash, which shows the first open counted.
		Daily(BoxDrops.GOLD_DROP, 0);
		Assert.Equal("10 CRYSTAL!", Open());
		Assert.Equal((0, 10), (D.Gold, D.Crystals));
		Assert.Equal("110 CASH!", Open());
		Assert.Equal(110, D.Gold);
	}

	[Fact]
	public void Chest_FirstAdsChestForcesLastItemOnce()
	{
		D.SetVariable("ChestOpened", 1);
		// The crystal has only a 1% chance but comes out on the first ads-chest open because it is
		// the last item. The next five opens pay cash, following the seeded random.
		Box.adsChest = Chest((BoxDrops.GOLD_DROP, 99f), (BoxDrops.CRYSTAL_DROP, 1f));
		Box.SetAdsChestReward();
		Assert.Equal("1 CRYSTAL!", Open());
		for (int i = 0; i < 5; i++)
			Assert.Equal("110 CASH!", Open());
	}

	/// <summary>
	/// Base gold of 100 grows with the highest level opened: 110 at level 1, 181 at 5 and 300 at
	/// 10.
	/// </summary>
	[Theory]
	[InlineData(1, 110)]
	[InlineData(5, 181)]
	[InlineData(10, 300)]
	public void Chest_GoldScalesWithMaxLevelOpened(int maxOpened, int gold)
	{
		D.OpenLevel("Level" + maxOpened);
		Daily(BoxDrops.GOLD_DROP);
		Assert.Equal(gold + " CASH!", Open());
		Assert.Equal(gold, D.Gold);
	}

	[Theory]
	[InlineData(BoxDrops.GUN_UPDATE_DROP, false, "Pistol UPGRADE!")]
	[InlineData(BoxDrops.GUN_UPDATE_DROP, true, "110 CASH!")]
	[InlineData(BoxDrops.HORSE_UPDATE_DROP, false, "Horse UPGRADE!")]
	[InlineData(BoxDrops.HORSE_UPDATE_DROP, true, "110 CASH!")]
	public void Chest_UpgradeFallsBackToGoldWhenNothingLeft(BoxDrops drop, bool maxed, string reward)
	{
		// Raising every weapon to 5 and every vehicle to 3 leaves nothing to upgrade, so the drop
		// pays 110 gold instead. Otherwise the summed levels rise by exactly one and no gold is
		// paid.
		if (maxed)
		{
			S.weapons.ForEach(w => w.level = 5);
			S.vehicles.ForEach(v => v.level = 3);
		}
		int levels = S.weapons.Sum(w => w.level) + S.vehicles.Sum(v => v.level);
		Daily(drop);
		Assert.Equal(reward, Open());
		Assert.Equal(maxed ? levels : levels + 1, S.weapons.Sum(w => w.level) + S.vehicles.Sum(v => v.level));
		Assert.Equal(maxed ? 110 : 0, D.Gold);
	}

	[Fact]
	public void Boosters_LevelsRaiseDurationUpToTop()
	{
		D.Gold = 10000;
		D.Crystals = 100;
		Tab("Boosters");
		// Five buys take the magnet to its top level: gold goes from 10000 to 8600 and crystals
		// from 100 to 70.
		for (int i = 0; i < 5; i++)
			Click("BuyMagnet");
		Assert.Equal(10f, D.GetBonusDuration(BonusItemType.Magnet));
		Assert.Equal((8600, 70), (D.Gold, D.Crystals));
		Assert.False(On("BuyMagnet"));
		Assert.Equal("StarOn", Get<Image>("Magnet/Star4").sprite.name);
		// At the top level a direct upgrade changes neither the balances nor the level.
		Get<UIBoosterItem>("Magnet").UpgradeBooster();
		Assert.Equal((8600, 70, 5), (D.Gold, D.Crystals, D.GetBoosterLevel(BonusItemType.Magnet)));
	}

	[Fact]
	public void HatsTab_BonusesGrowWithHatsOwned()
	{
		// Two hats owned give +10% damage and a 20 ammo bar. Selecting the unowned Bowler previews
		// a third hat in green, and reselecting Straw returns to the owned values in yellow.
		D.UnlockHat(new Hat { name = "Straw" });
		D.UnlockHat(new Hat { name = "Sombrero" });
		Tab("Hats");
		Assert.Equal("+10%", Text("DamageBonus"));
		Assert.Equal(20f, Get<Slider>("AmmoBonusBar").value);
		Click("HatBowler");
		Assert.Equal(("+15%", "+30%"), (Text("DamageBonus"), Text("AmmoBonus")));
		Assert.Equal(Color.green, Get<Text>("DamageBonus").color);
		Assert.Equal(15f, Get<Slider>("DamageBonusNewBar").value);
		Click("HatStraw");
		Assert.Equal("+10%", Text("DamageBonus"));
		Assert.Equal(Color.yellow, Get<Text>("DamageBonus").color);
		Assert.Equal(0f, Get<Slider>("DamageBonusNewBar").value);
	}

	[Fact]
	public void WeaponTotals_AddHatAchievementAndVehicleBonuses()
	{
		D.UnlockHat(new Hat { name = "Straw" });
		D.UnlockHat(new Hat { name = "Sombrero" });
		foreach (int group in new[] { AchievementController.KILLED_BY_BOT, AchievementController.FALL_INTO_HOLE, AchievementController.HIT_CACTUS, AchievementController.MACHINEGUN_SHOOT })
			D.GroupAchievSet(group, 24);
		S.vehicles[0].level = 3;
		D.EquipWeapon(D.GetWeaponId("Rocket"));
		Assert.Equal(73, D.GetWeaponTotalDamage(5)); // 60 * 1.22 (hats 10, achievement 2, horse 10)
		D.EquipWeapon(D.GetWeaponId("Machinegun"));
		// 40 × 1.32 is 52.8 and 60 × 1.22 is 73.2; the expected 53 and 73 both fit rounding to the
		// nearest whole number.
		Assert.Equal(53, D.GetWeaponTotalAmmo(5)); // 40 * 1.32
		Assert.Equal(1.8f / 1.22f, D.GetWeaponTotalReload(5), 4);
		Assert.Equal(0.08f / 1.2f, D.GetWeaponTotalSpeed(5), 4);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Achievements_EachTierReachedCompletesOnceWithBannerAndReport(bool signedIn)
	{
		if (signedIn)
			Click("Login");
		D.GroupAchievIncrement(AchievementController.SIDE_BUMP, 30);
		D.GroupAchievIncrement(AchievementController.SIDE_BUMP, 30);
		CowboyAchievement group = D.GetAchievementGroupSaveByID(AchievementController.SIDE_BUMP);
		Assert.Equal(60, group.currentAmount);
		Assert.Equal(new[] { true, true, false }, group.achievGroup.Select(t => t.completed));
		Assert.Equal(new[] { signedIn, signedIn, false }, group.achievGroup.Select(t => t.reported));
		Assert.Equal(new[] { "BUMPER I", "BUMPER II" }, Texts("AchievementCompleted"));
		Assert.Equal(signedIn ? new[] { "ACH_SIDE_BUMP_1", "ACH_SIDE_BUMP_2" } : new string[0], P.achievementProgress.Keys.OrderBy(k => k));
	}

	[Fact]
	public void Achievements_OneRunGroupsRestartEachRun()
	{
		// Loading scene 1 resets the one-run counter to 0 but keeps its first tier completed. The
		// total counter keeps its 4.
		D.TutorialDone = true;
		D.GroupAchievSet(AchievementController.ONERUNHIT_OBSTACLE, 4);
		D.GroupAchievSet(AchievementController.TOTALHIT_OBSTACLE, 4);
		LoadScene(1);
		CowboyAchievement oneRun = D.GetAchievementGroupSaveByID(AchievementController.ONERUNHIT_OBSTACLE);
		Assert.Equal(0, oneRun.currentAmount);
		Assert.True(oneRun.achievGroup[0].completed);
		Assert.Equal(4, D.GetAchievementGroupSaveByID(AchievementController.TOTALHIT_OBSTACLE).currentAmount);
	}

	[Fact]
	public void Banner_ShowsAfterOneCutShortBySceneLoad()
	{
		// Banner A is interrupted 0.3 in by the scene load. Banner B, completed afterwards, sits
		// at y 0 after 0.6 more.
		AchievementController.instance.CompleteAchievement("A");
		StandIn.Run(0.3f);
		LoadScene(0);
		AchievementController.instance.CompleteAchievement("B");
		StandIn.Run(0.6f);
		Assert.Equal(0f, Get<RectTransform>("AchievementBanner(Clone)").anchoredPosition.y);
	}

	/// <summary>
	/// The window is 18000 seconds. 4805 elapsed leaves 13195 s, which is 03:39:55, but time passes
	/// before the label is drawn and 03:39:54 shows; 17999 likewise shows zeros. From 18000 on, the
	/// label is empty and the button pulses.
	/// </summary>
	[Theory]
	[InlineData(4805, "03:39:54")]
	[InlineData(17999, "00:00:00")]
	[InlineData(18000, "")]
	[InlineData(90000, "")]
	public void DailyReward_CountdownShowsTimeLeft(int elapsedSeconds, string text)
	{
		D.LastDailyRewardDate = DateTime.Now - TimeSpan.FromSeconds(elapsedSeconds);
		LoadScene(0);
		Assert.Equal(text, Text("DailyRewardTimer"));
		Assert.Equal(text == "", Get<UIPulsate>("DailyReward").enabled);
	}

	[Fact]
	public void DailyReward_ButtonOffWhileCountingDown()
	{
		D.LastDailyRewardDate = DateTime.Now;
		LoadScene(0);
		Assert.False(On("DailyReward"));
	}

	[Theory]
	[InlineData(1, 0, 1, "COME BACK EVERY 5 HOURS FOR A FREE CHEST!")]
	[InlineData(0, 0, 1, null)]
	[InlineData(1, 2, 1, null)]
	[InlineData(1, 0, 0, "WELCOME, COWBOY! HERE IS 500 CASH FOR YOUR FIRST GUN.")]
	public void NotificationPopup_PostsOnlyWhenEveryConditionHolds(int chestOpened, int chestTip, int welcomeGift, string shown)
	{
		D.SetVariable("ChestOpened", chestOpened);
		D.SetVariable("ChestTip", chestTip);
		PlayerPrefs.SetInt("WelcomeGift", welcomeGift);
		LoadScene(0);
		Assert.Equal(shown, Shown("NotificationPanel") ? Text("Notification") : null);
	}

	[Fact]
	public void UINotification_ShowsNewestQueuedFirst()
	{
		// The welcome text is read first, and WelcomePopup is queued last. The first close brings
		// the welcome back, so the newest entry shows first, then the chest tip; gold by then
		// reads 1000.
		UINotification panel = Get<UINotification>("NotificationPanel");
		string welcome = Text("Notification");
		panel.SetNotification(Get<NotificationPopup>("ChestTipPopup"));
		panel.SetNotification(Get<NotificationPopup>("WelcomePopup"));
		Click("CloseNotification");
		Assert.Equal(welcome, Text("Notification"));
		Click("CloseNotification");
		Assert.Equal("COME BACK EVERY 5 HOURS FOR A FREE CHEST!", Text("Notification"));
		Assert.Equal(1000, D.Gold);
		Click("CloseNotification");
		Assert.False(Shown("NotificationPanel"));
		Assert.Equal(2, D.GetVariable("ChestTip"));
	}

	[Theory]
	[InlineData(9, "HatStraw", 0.6f)]
	[InlineData(10, "HatStraw", 1f)]
	[InlineData(100, "HatNone", 0.6f)]
	public void HatsTab_DimsBuyButtonWhenHatCannotBeBought(int crystals, string hat, float alpha)
	{
		D.Crystals = crystals;
		Tab("Hats");
		Click(hat);
		Assert.Equal(alpha, Get<Image>("HatsPanel/BuyEquip").color.a);
		Assert.Equal(alpha == 1f, On("HatsPanel/BuyEquip"));
	}

	[Theory]
	[InlineData(ShowResult.Skipped)]
	[InlineData(ShowResult.Failed)]
	public void AdReward_UnfinishedAdGivesNoChest(ShowResult result)
	{
		D.SetVariable("ChestOpened", 1);
		StandIn.adResult = result;
		Click("Play");
		Get<MenuRewardsManager>("Menu").ShowAd();
		Assert.False(Shown("ChestPanel"));
		Assert.True(Shown("BaseButtonsPanel"));
		Assert.Equal(0, D.Crystals);
	}
}

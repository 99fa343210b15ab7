/*
 * Drives the menu scene the way a player would, by clicking buttons and reloading scenes. It then
 * checks the saved player data, the on-screen texts and the state of PlayGamesPlatform. Every test
 * starts from the menu loaded in the MenuTest constructor. Objects are found by NAME or
 * PARENT/NAME through Get, and buttons are read through On. When a test edits player data
 * directly, it reloads scene 0 so the menu is rebuilt from that data.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu loaded for a new player; also used by MenuRuleTests.
public abstract class MenuTest : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test begins with a freshly loaded menu.
	/// </summary>
	protected MenuTest()
	{
		LoadScene(0);
	}

	protected static PlayerDataHelper D => PlayerDataHelper.instance;
	/// <summary>
	/// Unlike RunTest's P, this P is the Play Games platform.
	/// </summary>
	protected static PlayGamesPlatform P => PlayGamesPlatform.Instance;

	// NAME or PARENT/NAME, interactable or not.
	protected static T Get<T>(string path) where T : Component => Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == path || c.transform.parent != null && c.transform.parent.name + "/" + c.name == path);
	protected static bool On(string path) => Get<Button>(path).interactable;
	/// <summary>
	/// Every tab sits inside the shop, so the shop is opened first.
	/// </summary>
	protected static void Tab(string tab) { Click("Shop"); Click(tab); }
	/// <summary>
	/// Collects the text of every Text component with this name, for lists such as the missions.
	/// </summary>
	protected static string[] Texts(string name) => Object.FindObjectsOfType<Text>().Where(t => t.name == name).Select(t => t.text).ToArray();
}

public class MenuJobTests : MenuTest
{
	[Fact]
	public void LevelSelect_LocksDifficultiesMissionsBossHorseshoeEndlessAndStart()
	{
		// All data is written before the reload at 499, so the menu is built from it.
		D.TutorialDone = true;
		D.CompleteLevel("Level1", 1, new LevelMissions { killHalf = true });
		D.SetBossDefeated("Level1", 1);
		D.CompleteLevel("Level10", 1, new LevelMissions());
		D.SetBossDefeated("Level10", 1);
		D.OpenLevel("Level5");
		// Level5 completed at all three difficulties, so each of its buttons is interactable and
		// shows its star.
		for (int d = 1; d <= 3; d++)
			D.CompleteLevel("Level5", d, new LevelMissions());
		LoadScene(0);
		Assert.True(On("Endless"));
		Assert.False(Shown("EndlessLocked"));
		Tab("Boosters");
		Assert.Equal("COMPLETE NORMAL TO UPGRADE", Text("HorseshoeMessage"));
		Click("ShopPanel/Back");
		Click("Play");
		Assert.Equal(10, Get<Transform>("LevelList").childCount);
		Assert.True(On("Level1/Hard"));
		// Only Normal was completed, so Veteran stays locked.
		Assert.False(On("Level1/Veteran"));
		Assert.False(On("Level2/Normal"));
		Assert.Equal("SandLocked", Get<Image>("Level2").sprite.name);
		Assert.All(Get<Transform>("Level5").GetComponentsInChildren<UIDifficultyButton>(), b => Assert.True(b.button.interactable && b.starImage.enabled));
		Click("Level1/Hard");
		Assert.Equal("LEVEL 1", Text("Level"));
		Assert.False(Shown("BossCollected"));
		// Hard lists two missions. Normal lists one, marked done because killHalf was met at
		// difficulty 1.
		Assert.Equal(new[] { "INCAPACITATE 50% BANDITS", "USE PISTOL" }, Texts("Mission"));
		Click("LevelStartPanel/Back");
		Click("Level1/Normal");
		Assert.True(Shown("BossCollected"));
		Assert.Equal(new[] { "INCAPACITATE 50% BANDITS" }, Texts("Mission"));
		Assert.True(Get<Image>("MissionDone").enabled);
		Click("LevelStartPanel/Back");
		Click("Level1/Hard");
		Click("Start");
		Assert.Equal("Level1", GameController.instance.currentLevel.levelName);
		// Hard is started as difficulty 2.
		Assert.Equal(2, GameController.instance.currentLevel.levelDifficulty);
	}

	[Fact]
	public void CharacterShop_BuysAndEquipsSkin()
	{
		D.Gold = 1000;
		Click("Shop");
		Click("Skin1");
		Assert.Equal("800", Text("CharacterPrice"));
		Click("CharactersPanel/BuyEquip");
		// 1000 gold minus the 800 price leaves 200.
		Assert.Equal(200, D.Gold);
		Assert.True(Shown("EquipText") && On("CharactersPanel/BuyEquip")); // the bought skin stays selected
		Click("CharactersPanel/BuyEquip");
		Assert.Equal(1, D.CurrentPlayerSkin);
		// Once the skin is worn, the button turns off.
		Assert.False(On("CharactersPanel/BuyEquip")); // and is worn
		Assert.Equal("CowboyDark(Clone)", Get<UIShopPanelCharacter>("CharacterPreview").character.name);
		Click("Cowgirl");
		Assert.True(Shown("CowgirlClassic(Clone)") && !Shown("CowgirlRed(Clone)")); // her first skin
		D.TutorialDone = true;
		LoadScene(1);
		// The game scene builds the player with the skin that was equipped.
		Assert.Equal("CowboyDark(Clone)", PlayerController.instance.GetComponentInChildren<CharacterSlots>().name);
	}

	[Fact]
	public void HatShop_BuysAndEquipsHat()
	{
		D.Crystals = 15;
		Tab("Hats");
		Click("RandomHat");
		Assert.True(D.IsRandomHat);
		Click("HatStraw");
		Assert.Equal("10", Text("HatPrice"));
		Assert.Equal("+5%", Text("DamageBonus"));
		Click("HatsPanel/BuyEquip");
		// The 10-crystal hat is paid from the 15 crystals, leaving 5.
		Assert.Equal(5, D.Crystals);
		Assert.Equal(Color.white, Get<Image>("HatStraw").color);
		Click("HatsPanel/BuyEquip");
		Assert.Equal(1, D.GetCurrentHatId);
		// Equipping a chosen hat turns the random hat off.
		Assert.False(D.IsRandomHat);
		Assert.False(Shown("HatsPanel"));
		Assert.True(Shown("CharactersPanel"));
		Assert.NotNull(Get<Transform>("Straw(Clone)"));
		D.TutorialDone = true;
		LoadScene(1);
		Assert.Equal("Straw(Clone)", PlayerController.instance.GetComponentInChildren<CharacterSlots>().hatSlot.GetChild(0).name);
	}

	[Fact]
	public void WeaponsTab_TutorialThenBuysAndEquipsShotgun()
	{
		// A new player closes the welcome notice, which gives 500 cash and opens the shop tutorial
		// on the shotgun. The shotgun costs exactly that, so the purchase leaves 0 gold.
		Click("CloseNotification");
		Assert.True(Shown("ShopTutorialPanel"));
		Assert.Equal("Shotgun", Text("WeaponName"));
		Assert.Equal("500", Text("WeaponPriceGold"));
		Click("WeaponsPanel/BuyEquip");
		Assert.Equal(0, D.Gold);
		Assert.Equal("LEVEL 1", Text("WeaponLevel"));
		Click("WeaponsPanel/BuyEquip");
		// Weapon id 0 is the shotgun.
		Assert.Equal(0, D.GetCurrentWeaponId);
		Assert.False(On("WeaponsPanel/BuyEquip"));
	}

	[Fact]
	public void Boosters_UpgradeChargesAndRefreshesAllItems()
	{
		D.Gold = 250;
		Tab("Boosters");
		Click("BuySpeedUp");
		// The first speed-up level costs 200 of the 250 gold and raises the duration to 6 s. It
		// lights one star, and the next level costs 400.
		Assert.Equal(50, D.Gold);
		Assert.Equal(1, D.GetBoosterLevel(BonusItemType.SpeedUp));
		Assert.Equal(6f, D.GetBonusDuration(BonusItemType.SpeedUp));
		Assert.Equal("400", Text("SpeedUpPrice"));
		Assert.Equal("StarOn", Get<Image>("SpeedUp/Star0").sprite.name);
		Assert.Equal("StarOff", Get<Image>("SpeedUp/Star1").sprite.name);
		// With 50 gold left, the magnet button is off.
		Assert.False(On("BuyMagnet"));
	}

	[Fact]
	public void CrystalShop_ExchangesAndOnlyPaidPurchaseAdds()
	{
		D.Crystals = 12;
		Tab("CrystalShop");
		Assert.False(On("Exchange50"));
		Click("Exchange10");
		// Trading 10 of the 12 crystals gives 1000 gold. The 2 crystals left turn the 10-crystal
		// exchange off.
		Assert.Equal(2, D.Crystals);
		Assert.Equal(1000, D.Gold);
		Assert.False(On("Exchange10"));
		Assert.Equal("$0.99", Text("Price10"));
		Click("Buy50");
		// The purchase adds crystals only once purchasePaid is set.
		Assert.Equal(2, D.Crystals);
		StandIn.purchasePaid = true;
		Click("Buy50");
		Assert.Equal(52, D.Crystals);
	}

	[Fact]
	public void Rewards_DailyChestThenAdChest()
	{
		Assert.True(On("DailyReward"));
		// The ad chest stays hidden until the daily chest has been taken.
		Assert.False(Shown("AdReward"));
		Click("DailyReward");
		Assert.Equal("10 CRYSTAL!", Text("Reward"));
		Assert.Equal(10, D.Crystals);
		Click("Collect");
		Assert.True(Shown("BaseButtonsPanel"));
		StandIn.Run(1f);
		Assert.False(On("DailyReward"));
		// One second after collecting, the daily timer shows just under 5 hours.
		Assert.StartsWith("04:59:5", Text("DailyRewardTimer"));
		Click("AdReward");
		Assert.True(Shown("ChestPanel"));
		Assert.Equal("1 CRYSTAL!", Text("Reward"));
		Assert.Equal(11, D.Crystals);
	}

	[Fact]
	public void Achievements_ProgressBannerReportAndPanel()
	{
		Click("Login");
		// Sixty jumps complete the first tier and report it at 100. The panel then shows the next
		// tier at 60/500, worth +2 ammo.
		D.GroupAchievIncrement(AchievementController.SIMPLE_JUMP, 60);
		Assert.Equal("JUMPER I", Text("AchievementCompleted"));
		Assert.Equal(100, P.achievementProgress["ACH_SIMPLE_JUMP_1"]);
		Click("Achievements");
		UIAchievementItem item = Object.FindObjectsOfType<UIAchievementItem>().Single(i => i.achievementGroupId == AchievementController.SIMPLE_JUMP);
		Assert.Equal("JUMPER II", item.achievementName.text);
		Assert.Equal("60/500", item.achievementProgress.text);
		Assert.Equal("+2", item.statsBonusText.text);
		Assert.Equal("AMMO", item.statsBonusNameText.text);
		Assert.Equal(13, Object.FindObjectsOfType<UIAchievementItem>().Length);
	}

	[Fact]
	public void Social_SignInAchievementsLeaderboard()
	{
		D.GroupAchievSet(AchievementController.RELOAD, 50);
		// Progress set while signed out is not reported.
		Assert.Empty(P.achievementProgress);
		Click("SocialAchievements");
		// The social button signs in and stores the login flag. The next social action reports the
		// pending achievement and marks it as reported.
		Assert.True(P.localUser.authenticated);
		Assert.Equal(1, PlayerPrefs.GetInt("GooglePlayLoggedIn"));
		Click("Leaderboard");
		Assert.Equal(100, P.achievementProgress["ACH_RELOAD_1"]);
		Assert.True(PlayerData.instance.achievements.Single(a => a.groupID == AchievementController.RELOAD).achievGroup[0].reported);
	}

	[Fact]
	public void Social_GameSubmitsTopScore()
	{
		D.TutorialDone = true;
		D.SetVariable("TopScore", 1234);
		Click("Login");
		Click("Play");
		Click("Level1/Normal");
		Click("Start");
		// The stored top score of 1234 is the only score sent.
		Object.FindObjectOfType<UIController>().ShareYourScore();
		Assert.Equal(1234, P.leaderboardScores.Values.Single());
	}

	[Fact]
	public void Notifications_WelcomeOnceThenChestTip()
	{
		// The welcome notice appears only once, and closing it pays 500. Once ChestOpened is set,
		// the chest tip appears instead. Closing the tip pays nothing, and it does not come back.
		Assert.Equal("WELCOME, COWBOY! HERE IS 500 CASH FOR YOUR FIRST GUN.", Text("Notification"));
		Click("CloseNotification");
		Assert.Equal(500, D.Gold);
		D.SetVariable("ChestOpened", 1);
		LoadScene(0);
		Assert.Equal("COME BACK EVERY 5 HOURS FOR A FREE CHEST!", Text("Notification"));
		Click("CloseNotification");
		Assert.False(Shown("NotificationPanel"));
		Assert.Equal(500, D.Gold);
		LoadScene(0);
		Assert.False(Shown("NotificationPanel"));
	}

	[Fact]
	public void SavedProgress_SurvivesRestart()
	{
		Click("CloseNotification");
		D.Crystals = 40;
		Click("Boosters");
		Click("BuyMagnet");
		Click("Characters");
		Click("Cowgirl");
		Click("Skin1");
		Click("CharactersPanel/BuyEquip");
		Click("Skin1");
		Click("CharactersPanel/BuyEquip");
		Click("ShopPanel/Back");
		Click("DailyReward");
		// The values checked after the restart are the ones saved before it.
		Restart();
		LoadScene(0);
		Assert.Equal("COME BACK EVERY 5 HOURS FOR A FREE CHEST!", Text("Notification"));
		Assert.Equal("300", Text("Gold"));
		Assert.Equal("20", Text("Crystals"));
		Assert.Equal((1, 1), (D.CurrentPlayer, D.CurrentPlayerSkin));
		Assert.StartsWith("04:59:", Text("DailyRewardTimer"));
		Tab("Boosters");
		Assert.Equal("StarOn", Get<Image>("Magnet/Star0").sprite.name);
		Click("CloseNotification");
		Restart();
		LoadScene(0);
		Assert.False(Shown("NotificationPanel")); // the chest tip stays closed
	}

	[Fact]
	public void UiEffects_PulsateBannerHighlightPoseAndSounds()
	{
		Transform daily = Get<Transform>("DailyReward");
		StandIn.Run(0.2f);
		// After 0.2 s the daily chest's scale has left 1, so it is pulsing.
		Assert.NotEqual(Vector3.one, daily.localScale);
		AchievementController.instance.CompleteAchievement("X");
		RectTransform banner = Get<RectTransform>("AchievementBanner(Clone)");
		// The banner starts 120 above its anchor and reaches it within 0.6 s.
		Assert.Equal(120f, banner.anchoredPosition.y);
		StandIn.Run(0.6f);
		Assert.Equal(0f, banner.anchoredPosition.y);
		StandIn.Run(2.6f);
		// After 2.6 s more the banner is destroyed, and Unity's null check turns false.
		Assert.False(banner);
		AudioSource sound = Get<AudioSource>("Menu");
		Click("Shop");
		Assert.Equal(1, sound.playCount);
		Assert.Equal(Resources.Load<AudioClip>("Sounds/ButtonPress"), sound.lastPlayed);
		ButtonHighlightChild hats = Get<ButtonHighlightChild>("Hats");
		hats.PointerDown(null);
		// Pressing a tab gives its image the button's pressed colour. Pressing another tab sets it
		// back to white.
		Assert.Equal(Get<Button>("Hats").colors.pressedColor, Get<Image>("Hats").color);
		Get<ButtonHighlightChild>("Boosters").PointerDown(null);
		Assert.Equal(Color.white, Get<Image>("Hats").color);
		Click("Weapons");
		// The shop preview plays CheckWeapon on the weapons tab and Default on the characters tab.
		Assert.Equal("CheckWeapon", Get<UIShopPanelCharacter>("CharacterPreview").character.GetComponent<Animator>().lastTrigger);
		Click("Characters");
		Assert.Equal("Default", Get<UIShopPanelCharacter>("CharacterPreview").character.GetComponent<Animator>().lastTrigger);
		Click("ShopPanel/Back");
		Assert.Equal(Resources.Load<AudioClip>("Sounds/BackButton"), sound.lastPlayed);
		Click("DailyReward");
		Assert.Contains(Resources.Load<AudioClip>("Sounds/ChestOpen"), sound.playedClips);

		D.TutorialDone = true;
		GlobalGameController.instance.currentLevel = "Level8";
		LoadScene(1);
		AudioSource music = GameController.instance.musicSource;
		// Level8's music loops and is left open to reverb zones.
		Assert.True(music.isPlaying && music.loop && !music.bypassReverbZones); // the cave's reverb
		Assert.Equal("Level8Music", music.clip.name);
		AudioSource effects = PlayerController.instance.GetComponent<PlayerSound>().effectSource;
		Assert.EndsWith("Start", effects.lastPlayed.name);
	}
}

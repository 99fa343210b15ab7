// Scene 1, the game: the run's objects as the real scene holds them, the levels and their prefabs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class GameScene
{
	/// <summary>
	/// The ground box is centred at LENGTH / 2 so it spans z 0 to 30, and coin spots stop below
	/// LENGTH; LevelSegment gets it cast to int, so a fractional length would be truncated there.
	/// </summary>
	const float LENGTH = 30f; // every segment's length
	/// <summary>
	/// With three lanes 1.5 apart, 4.5 is the width of all lanes together. Full-road obstacles
	/// (hole, tutorial rocks, boss box) use it as is, while ground and triggers add 1.5 so they
	/// reach past the outer lanes (6 wide).
	/// </summary>
	const float ROAD = 4.5f; // the road's width: three lanes
	/// <summary>
	/// Lane centres on x, spaced 1.5 like the ObstacleDetectors in Build (road * 1.5 for road -1,
	/// 0, 1).
	/// </summary>
	static readonly float[] lanes = { -1.5f, 0f, 1.5f };

	/// <summary>
	/// Filled together by MakePrefabs and kept in statics, so the prefabs are built once and shared
	/// by both scenes' Build calls; tutorial, coin and bullet are read only after LevelsPrefab has
	/// run.
	/// </summary>
	static GameObject levels, tutorial, coin, bullet;

	// The level prefabs (LevelData children), shared by the menu and PlayerDataHelper.
	public static GameObject LevelsPrefab()
	{
		// Only levels is tested because MakePrefabs assigns all four fields in one pass.
		if (levels == null)
			MakePrefabs();
		return levels;
	}

	public static void Build()
	{
		// Called for its side effect: Player, GameController and the detectors below need
		// tutorial, coin and bullet, which exist only after MakePrefabs.
		LevelsPrefab();
		// Each persistent helper is created only when its static instance is missing, as
		// MenuScene.Build also does, so building this scene straight away still has player data,
		// the global controller and ads.
		if (PlayerDataHelper.instance == null)
		{
			GameObject data = SceneKit.Obj("PlayerData");
			data.AddComponent<PlayerData>();
			// The helper gets the levels prefab itself, not the copy instantiated for
			// GameController below.
			data.AddComponent<PlayerDataHelper>().levels = levels;
		}
		if (GlobalGameController.instance == null)
			SceneKit.Obj("GlobalGameController").AddComponent<GlobalGameController>();
		if (AdManager.instance == null)
			SceneKit.Obj("AdManager").AddComponent<AdManager>();

		GameObject cam = SceneKit.Obj("Main Camera");
		cam.tag = "MainCamera";
		// Starts 4 up and 6 behind the world origin.
		cam.transform.position = new Vector3(0f, 4f, -6f);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraFollow>();
		SceneKit.Obj("EventSystem").AddComponent<EventSystem>();
		SceneKit.Obj("SocialController").AddComponent<SocialController>();
		SceneKit.Obj("ObjectPooler").AddComponent<ObjectPooler>();

		UIController ui = Canvas();
		AchievementController achievements = SceneKit.Obj("AchievementController").AddComponent<AchievementController>();
		achievements.bannerParent = ui.transform;
		achievements.bannerPrefab = MenuScene.Banner();

		GameController game = SceneKit.Obj("GameController").AddComponent<GameController>();
		// Instantiate appends "(Clone)" to the name, so it is renamed to plain "Levels".
		game.levels = Object.Instantiate(levels);
		game.levels.name = "Levels";
		game.tutorialLevel = Object.Instantiate(tutorial).GetComponent<LevelData>();
		// Links to the first child of the instantiated copy, which is Level1 (the loop in
		// MakePrefabs creates it first), so the tutorial chains into the scene's own level objects
		// rather than the prefab.
		game.tutorialLevel.nextLevel = game.levels.transform.GetChild(0).GetComponent<LevelData>();
		game.pausedSnapshot = new AudioMixerSnapshot();
		game.unpausedSnapshot = new AudioMixerSnapshot();
		game.musicSource = game.gameObject.AddComponent<AudioSource>();

		TutorialController tutor = SceneKit.Obj("TutorialController").AddComponent<TutorialController>();
		tutor.tutorialPanel = ui.GetComponentInChildren<UITutorialPanel>();
		// Five texts in the same order as the tutorial lessons built in MakePrefabs: left, right,
		// up, down, tap.
		tutor.hintTexts = new[] { "SWIPE LEFT", "SWIPE RIGHT", "SWIPE UP TO JUMP", "SWIPE DOWN TO SLIDE", "TAP TO SHOOT" };

		// Runs after Canvas because the player's bull, horseshoe and timer widgets are hung on the
		// canvas and reuse its mount timer slider.
		Player(ui);

		// Three detectors at x -1.5, 0 and 1.5, one per lane, 10 units ahead; the kinematic
		// Rigidbody lets their trigger boxes report contacts without physics moving them.
		for (int road = -1; road <= 1; road++)
		{
			GameObject detector = SceneKit.Obj("ObstacleDetector" + road);
			detector.transform.position = new Vector3(road * 1.5f, 1f, 10f);
			detector.AddComponent<Rigidbody>().isKinematic = true;
			SceneKit.Box(detector, new Vector3(1f, 3f, 1f), true);
			detector.AddComponent<ObstaclePosDetector>().road = road;
		}
	}

	static UIController Canvas()
	{
		GameObject canvas = SceneKit.Ui("Canvas", null);
		canvas.AddComponent<Canvas>();
		UIController ui = canvas.AddComponent<UIController>();
		ui.distanceText = SceneKit.Text("Distance", canvas);
		ui.goldText = SceneKit.Text("Gold", canvas);
		ui.crystalsText = SceneKit.Text("Crystals", canvas);
		ui.ammoText = SceneKit.Text("Ammo", canvas);
		SceneKit.Text("Timer", canvas).gameObject.AddComponent<UILevelTimer>();
		ui.reloadSlider = SceneKit.Slider("ReloadSlider", canvas);
		ui.shootSlider = SceneKit.Slider("ShootSlider", canvas);
		ui.mountTimerSlider = SceneKit.Slider("MountTimer", canvas);
		ui.bossHealthBar = SceneKit.Slider("BossHealth", canvas);
		ui.bonusPanel = SceneKit.Ui("Bonuses", canvas);
		ui.bonusSlider = BonusTimer();
		// The lambda reads ui.pausedPanel when clicked, not now, so it works even though that
		// panel is assigned further down.
		SceneKit.Button("PauseButton", canvas, () => { ui.pausedPanel.SetActive(true); GameController.instance.PauseGame(true); });

		GameObject hint = SceneKit.Ui("TutorialHint", canvas);
		UITutorialPanel panel = hint.AddComponent<UITutorialPanel>();
		SceneKit.Text("TutorialText", hint);
		SceneKit.Image("HintImage", hint);
		// Each hint slides from the origin 100 units in its swipe's direction; the tap hint's
		// target is the origin, so it stays in place.
		panel.leftHint = Hint("ArrowLeft", -100f, 0f);
		panel.rightHint = Hint("ArrowRight", 100f, 0f);
		panel.upHint = Hint("ArrowUp", 0f, 100f);
		panel.downHint = Hint("ArrowDown", 0f, -100f);
		panel.tapHint = Hint("Tap", 0f, 0f);

		// Both panel lambdas capture ui and read its panel fields at click time; restart hides the
		// panel before RestartLevel runs.
		ui.gameOverPanel = Panel("GameOverPanel", canvas,
			("RestartButton", () => { ui.gameOverPanel.SetActive(false); ui.RestartLevel(); }),
			("MenuButton", ui.LoadMenu), ("ShareButton", ui.ShareYourScore));
		ui.pausedPanel = Panel("PausedPanel", canvas,
			("ResumeButton", () => { ui.pausedPanel.SetActive(false); GameController.instance.PauseGame(false); }),
			("PauseRestartButton", () => { ui.pausedPanel.SetActive(false); GameController.instance.PauseGame(false); ui.RestartLevel(); }),
			("PauseMenuButton", ui.LoadMenu));
		ui.levelCompletedPanel = Panel("LevelCompletedPanel", canvas);
		ui.bossDefeatedPanel = Panel("BossDefeatedPanel", canvas);
		ui.bossDefeatedPanel.AddComponent<TimedDisable>();
		ui.infiniteRewardPanel = Panel("InfiniteRewardPanel", canvas);
		ui.infiniteRewardPanel.AddComponent<TimedDisable>();
		ui.infiniteRewardText = SceneKit.Text("InfiniteReward", ui.infiniteRewardPanel);
		ui.endGamePanel = Panel("EndGamePanel", canvas, ("EndMenuButton", ui.LoadMenu));
		// Made a child of the end game panel, so it can only be seen while that panel is active.
		ui.horseshoeNotification = Panel("HorseshoeNotificationPanel", ui.endGamePanel);
		ui.weaponUpgradeNotification = Panel("WeaponUpgradePanel", canvas);
		ui.loadingPanel = Panel("LoadingPanel", canvas);
		ui.loadingSlider = SceneKit.Slider("LoadingSlider", ui.loadingPanel);

		// The revive screen; its out-of-crystals panel stands beside it (Revive hides itself to show it).
		ui.revivePanel = Panel("RevivePanel", canvas);
		Revive revive = ui.revivePanel.AddComponent<Revive>();
		revive.revivePanel = SceneKit.Ui("ReviveOptions", ui.revivePanel);
		revive.reviveCrystalsText = SceneKit.Text("ReviveCrystals", revive.revivePanel);
		SceneKit.Button("ReviveCrystalsButton", revive.revivePanel, revive.ReviveWithCrystals);
		revive.reviveVideoButton = SceneKit.Button("ReviveAdButton", revive.revivePanel, revive.ShowReviveAd);
		revive.goldText = SceneKit.Text("RunGold", ui.revivePanel);
		revive.crystalsText = SceneKit.Text("RunCrystals", ui.revivePanel);
		revive.gameOverIn = SceneKit.Text("GameOverIn", ui.revivePanel);
		revive.outOfCrystalsPanel = Panel("OutOfCrystalsPanel", canvas,
			("OutOfCrystalsOkButton", () => { revive.outOfCrystalsPanel.SetActive(false); revive.GameOver(); }));
		revive.shopPanel = Panel("ShopPanel", canvas);

		GameObject difficulty = ui.difficultySelectionPanel = Panel("DifficultySelectionPanel", canvas);
		UILevelDifficultySelectionInGame select = difficulty.AddComponent<UILevelDifficultySelectionInGame>();
		select.levelText = SceneKit.Text("NextLevel", difficulty);
		select.levelStatus = SceneKit.Text("LevelStatus", difficulty);
		select.difficultyText = SceneKit.Text("Difficulty", difficulty);
		// The three buttons pass difficulties 1, 2 and 3; only the hard and veteran buttons are
		// kept on the component.
		SceneKit.Button("NormalButton", difficulty, () => select.SelectDifficulty(1));
		select.hardButton = SceneKit.Button("HardButton", difficulty, () => select.SelectDifficulty(2));
		select.veteranButton = SceneKit.Button("VeteranButton", difficulty, () => select.SelectDifficulty(3));
		select.missionList = SceneKit.Ui("Missions", difficulty);
		select.missionItemPrefab = SceneKit.Prefab("Mission");
		select.missionItemPrefab.AddComponent<Text>();
		// Continue closes both the level completed panel and this difficulty panel.
		SceneKit.Button("ContinueButton", difficulty, () => { ui.levelCompletedPanel.SetActive(false); difficulty.SetActive(false); });
		return ui;
	}

	static void Player(UIController ui)
	{
		GameObject player = SceneKit.Obj("Player");
		player.tag = "Player";
		// Rotation is frozen so collisions cannot tip the player over.
		player.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		// A 1 x 2 x 1 box raised by 1, so it spans y 0 to 2 from the player's feet.
		SceneKit.Box(player, new Vector3(1f, 2f, 1f), false).center = Vector3.up;
		// The stars shown after a hit: the first ParticleSystem under the player, one level down.
		SceneKit.Obj("ParticleSystem", SceneKit.Obj("Stars", player)).AddComponent<ParticleSystem>();

		PlayerSound sound = player.AddComponent<PlayerSound>();
		sound.runSource = player.AddComponent<AudioSource>();
		sound.effectSource = player.AddComponent<AudioSource>();
		sound.gunshot = Clip("Gunshot");
		sound.reload = Clip("Reload");
		// Each mount state's clips load from Sounds/ followed by the state's name and the action;
		// the slot is the enum's integer value, so every PlayerMountState value must fall inside
		// mountSounds.
		foreach (PlayerMountState state in System.Enum.GetValues(typeof(PlayerMountState)))
			sound.mountSounds[(int)state] = new MountSounds { run = Clip(state + "Run"), appear = Clip(state + "Appear"),
				jump = Clip(state + "Jump"), down = Clip(state + "Down"), hit = Clip(state + "Hit") };

		GameObject hud = ui.gameObject;
		PlayerController controller = player.AddComponent<PlayerController>();
		controller.magnetGO = SceneKit.Obj("Magnet", player);
		controller.magnetGO.SetActive(false);
		controller.bullButton = SceneKit.Button("BullButton", hud, () => PlayerController.instance.ActivateBull());
		controller.bullButton.gameObject.AddComponent<UIPulsate>().enabled = false;
		controller.bullFillImage = SceneKit.Image("BullFill", controller.bullButton.gameObject);
		controller.horseshoeButton = SceneKit.Button("HorseshoeButton", hud, () => PlayerController.instance.ActivateHorseshoe());
		controller.horseshoeFillImage = SceneKit.Image("HorseshoeFill", controller.horseshoeButton.gameObject);
		controller.invincibleUI = SceneKit.Slider("BullTimer", hud).gameObject;
		controller.invincibleUI.SetActive(false);
		// The mount timer reuses the canvas slider that Canvas already stored in
		// ui.mountTimerSlider.
		controller.horseSlider = ui.mountTimerSlider.gameObject;

		PlayerMovement movement = player.AddComponent<PlayerMovement>();
		movement.coins = coin;
		movement.bull = SceneKit.Obj("Bull", player);
		movement.bull.AddComponent<Animator>();
		movement.bull.SetActive(false);
		movement.bullDustParticle = SceneKit.Prefab("BullDust");
		movement.bullDustParticle.AddComponent<ParticleSystem>();
		player.AddComponent<PlayerShooting>().bullet = bullet;
		player.AddComponent<PlayerInput>();
	}

	/// <summary>
	/// With no button tuples the panel is built empty; each tuple adds one named button wired to
	/// its action.
	/// </summary>
	static GameObject Panel(string name, GameObject parent, params (string name, UnityAction onClick)[] buttons)
	{
		GameObject panel = SceneKit.Panel(name, parent);
		foreach ((string name, UnityAction onClick) button in buttons)
			SceneKit.Button(button.name, panel, button.onClick);
		return panel;
	}

	static HintMovement Hint(string sprite, float x, float y)
	{
		return new HintMovement { hintSprite = SceneKit.Sprite(sprite), origin = Vector3.zero, target = new Vector3(x, y, 0f) };
	}

	static AudioClip Clip(string name)
	{
		// Resources.Load returns null when no clip is at that path, so a missing sound leaves its
		// field null.
		return Resources.Load<AudioClip>("Sounds/" + name);
	}

	static GameObject BonusTimer()
	{
		GameObject timer = SceneKit.Prefab("BonusTimer");
		BonusTimerUI bonus = timer.AddComponent<BonusTimerUI>();
		bonus.bonusSlider = timer.AddComponent<Slider>();
		bonus.icon = SceneKit.Prefab("Icon", timer).AddComponent<Image>();
		// Eight icons, slot i holding the sprite named after BonusItemType value i; an index with
		// no named enum value would look up its number as the sprite name.
		bonus.icons = new Sprite[8];
		for (int i = 0; i < bonus.icons.Length; i++)
			bonus.icons[i] = SceneKit.Sprite(((BonusItemType)i).ToString());
		return timer;
	}

	// ---------- Prefabs: pickups, bullet, segments, bosses, levels ----------

	static void MakePrefabs()
	{
		// The coin is built first because every Segment and TrajectoryGenerator below stores it.
		coin = Pickup("Coin", null, 0f, 0f, true, 0);
		bullet = SceneKit.Prefab("Bullet");
		// No gravity, so the bullet keeps a straight line.
		bullet.AddComponent<Rigidbody>().useGravity = false;
		SceneKit.Box(bullet, new Vector3(0.3f, 0.3f, 2.5f), true); // long enough not to pass a bot within one physics step
		bullet.AddComponent<Bullet>();

		// Built without coin rows; it is every level's transition block and the tutorial's last
		// block, and its exit trigger at z 15, mid-segment, gets the LoadLevelTrigger.
		GameObject transition = Segment("TransitionBlock", false);
		transition.GetComponent<LevelSegment>().transitionSegment = true;
		Trigger(transition, "Exit", 15f).AddComponent<LoadLevelTrigger>();

		GameObject start = Segment("StartBlock", true);
		// Bots, a bump across the road that drops rocks ahead, fast reload and double damage.
		GameObject bots = Segment("BotsBlock", true);
		foreach (float x in lanes)
			Bot(bots, x, 20f);
		// Group index 2 is a segment's Obstacles child, so pickups sit under Obstacles alongside
		// the obstacles.
		Pickup("FastReload", Group(bots, 2), -1.5f, 12f, false, BonusItemType.FastReload);
		Pickup("DoubleDamage", Group(bots, 2), 1.5f, 12f, false, BonusItemType.DoubleDamage);
		// A 0.2-high solid strip across the whole road at z 4.
		RockSpawningBomp bump = Child("Bump", Group(bots, 2), 0f, 4f).AddComponent<RockSpawningBomp>();
		SceneKit.Box(bump.gameObject, new Vector3(ROAD, 0.2f, 1f), false);
		bump.explosion = SceneKit.Prefab("Explosion");
		bump.explosion.AddComponent<ParticleSystem>();
		bump.explosion.AddComponent<TimedDisable>();
		GameObject rock = SceneKit.Prefab("FallingRock");
		rock.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		// The box's centre is raised 0.5 so the rock's 1-unit collider sits on its base.
		SceneKit.Box(rock, Vector3.one, false).center = new Vector3(0f, 0.5f, 0f);
		rock.AddComponent<TimedDisable>();
		// The rock's Obstacle lives on a child, whose trigger box is 1.2 wide and centred 0.5 up.
		Block(rock, "Rock", 0f, 0f, 1.2f, 0.5f, 1f, ObstacleType.Rock, DeathAnimation.Front);
		bump.fallingRocks = new[] { rock };
		// A cactus, a low rock to jump with coins along the jump, a magnet, a weapon boost and a crystal.
		GameObject rocks = Segment("ObstaclesBlock", true);
		Block(Group(rocks, 2), "Cactus", -1.5f, 12f, 1.2f, 1f, 2f, ObstacleType.Cactus, DeathAnimation.Front);
		// A rock 1 high in the middle lane at z 24; the coin trajectory starts 4 units before it
		// at z 20.
		Block(Group(rocks, 2), "LowRock", 0f, 24f, 1.2f, 0.5f, 1f, ObstacleType.Rock, DeathAnimation.Front).jumpingObstacle = true;
		Child("Jump", Group(rocks, 2), 0f, 20f).AddComponent<TrajectoryGenerator>().generatedObject = coin;
		Pickup("Magnet", Group(rocks, 2), 1.5f, 15f, false, BonusItemType.Magnet);
		Pickup("WeaponLvlBoost", Group(rocks, 2), -1.5f, 24f, false, BonusItemType.WeaponLvlBoost);
		Pickup("Crystal", Group(rocks, 2), 1.5f, 26f, false, BonusItemType.Crystal);
		// Two bots behind a hole across the road, double coins and a horseshoe.
		GameObject mixed = Segment("MixedBlock", true);
		Bot(mixed, 0f, 25f);
		Bot(mixed, 1.5f, 25f);
		// A full-road hole, with a box only 0.5 deep centred at y 0.25, marked to be jumped.
		Block(Group(mixed, 2), "Hole", 0f, 10f, ROAD, 0.25f, 0.5f, ObstacleType.Hole, DeathAnimation.Fall).jumpingObstacle = true;
		Pickup("DoubleCoins", Group(mixed, 2), -1.5f, 20f, false, BonusItemType.DoubleCoins);
		Pickup("HorseShoe", Group(mixed, 2), 0f, 18f, false, BonusItemType.HorseShoe);
		// Each level's curve gives values 0 to 3, matching these four indexes, so this order
		// decides which block each stretch of a level uses.
		GameObject[] blocks = { start, bots, rocks, mixed };

		levels = SceneKit.Prefab("Levels");
		LevelData previous = null;
		for (int i = 1; i <= 11; i++)
		{
			bool infinite = i == 11;
			// Levels 1 to 3 are Sand, 4 to 7 Canyon and the rest Cave; level 11 still gets "_Cave"
			// here, so although its name has no biome suffix its reverb is on.
			string biome = i <= 3 ? "_Sand" : i <= 7 ? "_Canyon" : "_Cave";
			// For example, i = 5 gives levelName "Level5" and object "Level5_Canyon"; the infinite
			// level uses "LevelInfinite" for both.
			LevelData level = Level(infinite ? "LevelInfinite" : "Level" + i, infinite ? "LevelInfinite" : "Level" + i + biome, levels, i, blocks, transition);
			level.infinite = infinite;
			level.reverb = biome == "_Cave";
			// Keys at 0, 10, 50 and 100 reach block indexes 0 to 3.
			level.levelBlocks = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(10f, 1f), new Keyframe(50f, 2f), new Keyframe(100f, 3f));
			// Levels 1 to 10 are chained in order; the infinite level is not linked, so Level10
			// keeps no next level.
			if (previous != null && !infinite)
				previous.nextLevel = level;
			previous = level;
		}

		// The tutorial: one lesson a block (its node shows the hint and locks all other controls),
		// then the block that leads into Level1. Its curve lays them in order, one per 10 % of the level.
		List<GameObject> lessons = new List<GameObject> { Segment("TutorialStart", true) };
		// The left lesson blocks the middle and right lanes at z 20, leaving only the left lane
		// open.
		GameObject left = Group(Lesson(lessons, TutorialHint.ARROW_LEFT), 2);
		Block(left, "Cactus", 0f, 20f, 1.2f, 1f, 2f, ObstacleType.Cactus, DeathAnimation.Front);
		Block(left, "Cactus", 1.5f, 20f, 1.2f, 1f, 2f, ObstacleType.Cactus, DeathAnimation.Front);
		// The right lesson blocks only the left lane, where the previous lesson left the player.
		Block(Group(Lesson(lessons, TutorialHint.ARROW_RIGHT), 2), "Cactus", -1.5f, 20f, 1.2f, 1f, 2f, ObstacleType.Cactus, DeathAnimation.Front);
		// A full-road rock 1 high, so jumping is the only way past.
		Block(Group(Lesson(lessons, TutorialHint.ARROW_UP), 2), "LowRock", 0f, 20f, ROAD, 0.5f, 1f, ObstacleType.Rock, DeathAnimation.Front).jumpingObstacle = true;
		// A full-road box spanning y 1.5 to 2.0 (centre 1.75, height 0.5); the player's 0 to 2 box
		// only misses it while sliding.
		Block(Group(Lesson(lessons, TutorialHint.ARROW_DOWN), 2), "HighRock", 0f, 10f, ROAD, 1.75f, 0.5f, ObstacleType.Rock, DeathAnimation.Back).dodgingObstacle = true;
		Bot(Lesson(lessons, TutorialHint.TAP), 0f, 25f);
		lessons.Add(transition);
		// Seven blocks: start, five lessons and the transition. Index 0 gives a Boss0 with 100
		// health.
		tutorial = Level("Tutorial", "Tutorial", SceneKit.Prefab("Tutorials"), 0, lessons.ToArray(), transition).gameObject;
		Keyframe[] keys = new Keyframe[lessons.Count];
		for (int i = 0; i < keys.Length; i++)
			keys[i] = new Keyframe(i * 10f, i);
		tutorial.GetComponent<LevelData>().levelBlocks = new AnimationCurve(keys);
	}

	static LevelData Level(string levelName, string objectName, GameObject parent, int index, GameObject[] blocks, GameObject transition)
	{
		LevelData level = SceneKit.Prefab(objectName, parent).AddComponent<LevelData>();
		level.levelName = levelName;
		level.levelDifficultyModifiers = new LevelDifficultyModifiers();
		// Speed rises by 0.01 per level: Level5 runs from 0.25 to 0.35.
		level.levelSpeed = new LevelSpeed { min = 0.2f + 0.01f * index, max = 0.3f + 0.01f * index };
		// A new list holding the same block prefab objects, so every level refers to the same four
		// blocks rather than copies.
		level.environmentPrefabs = new List<GameObject>(blocks);
		level.levelTransitionBlock = transition;
		level.music = Clip(levelName + "Music");
		// The boss prefab is not parented to its level. Level5's boss has 100 + 150 = 250 health
		// and gold rewards 200, 400 and 600.
		Boss boss = SceneKit.Prefab("Boss" + index).AddComponent<Boss>();
		boss.health = 100 + 30 * index;
		boss.bossGoldReward = new[] { 100 + 20 * index, 200 + 40 * index, 300 + 60 * index };
		// A trigger across the whole road, 6 high with its centre at y 3 so it stands on the
		// ground.
		SceneKit.Box(boss.gameObject, new Vector3(ROAD, 6f, 2f), true).center = new Vector3(0f, 3f, 0f);
		level.levelBosses = new List<LevelBossInfo> { new LevelBossInfo { boss = boss.gameObject } };
		return level;
	}

	// A road segment: its Ground, then Bots (child 1), Obstacles (child 2) and Coins (one row a lane), which LevelSegment fills.
	static GameObject Segment(string name, bool coins)
	{
		GameObject segment = SceneKit.Prefab(name);
		LevelSegment road = segment.AddComponent<LevelSegment>();
		road.coin = coin;
		road.length = (int)LENGTH;
		GameObject ground = SceneKit.Prefab("Ground", segment);
		// Centred at z 15 and y -0.5, so the 1-high ground's top is at y 0 and it spans the whole
		// segment length.
		ground.transform.localPosition = new Vector3(0f, -0.5f, LENGTH / 2);
		ground.layer = LayerMask.NameToLayer("Ground");
		SceneKit.Box(ground, new Vector3(ROAD + 1.5f, 1f, LENGTH), false);
		SceneKit.Prefab("Bots", segment);
		SceneKit.Prefab("Obstacles", segment);
		GameObject rows = SceneKit.Prefab("Coins", segment);
		if (coins)
			foreach (float x in lanes)
			{
				GameObject row = SceneKit.Prefab("Row", rows);
				// Spots at z 4, 10, 16, 22 and 28: five per row, fifteen per segment.
				for (float z = 4f; z < LENGTH; z += 6f)
					Child("Spot", row, x, z);
			}
		return segment;
	}

	static GameObject Lesson(List<GameObject> lessons, TutorialHint hint)
	{
		GameObject lesson = Segment("Tutorial" + hint, false);
		// The node's trigger sits at z 2, so hint and locks apply as soon as the player enters the
		// lesson block.
		TutorialNode node = Trigger(lesson, "Node", 2f).AddComponent<TutorialNode>();
		node.hintType = hint;
		// Every control except the one this lesson teaches is locked.
		node.leftLocked = hint != TutorialHint.ARROW_LEFT;
		node.rightLocked = hint != TutorialHint.ARROW_RIGHT;
		node.upLocked = hint != TutorialHint.ARROW_UP;
		node.downLocked = hint != TutorialHint.ARROW_DOWN;
		node.shootLocked = hint != TutorialHint.TAP;
		lessons.Add(lesson);
		return lesson;
	}

	static GameObject Child(string name, GameObject parent, float x, float z)
	{
		GameObject child = SceneKit.Prefab(name, parent);
		// Always at y 0; height comes only from the box centres set by callers.
		child.transform.localPosition = new Vector3(x, 0f, z);
		return child;
	}

	static GameObject Group(GameObject segment, int index)
	{
		// Relies on Segment's child order: 1 is Bots and 2 is Obstacles; GetChild throws on a
		// segment without that child.
		return segment.transform.GetChild(index).gameObject;
	}

	static GameObject Trigger(GameObject segment, string name, float z)
	{
		GameObject trigger = Child(name, segment, 0f, z);
		// A 6-wide, 4-high trigger centred at y 0, so half of it is below the ground.
		SceneKit.Box(trigger, new Vector3(ROAD + 1.5f, 4f, 1f), true);
		return trigger;
	}

	static void Bot(GameObject segment, float x, float z)
	{
		// Bots go under the segment's Bots child; their 1 x 2 x 1 trigger is raised by 1 to stand
		// on the road.
		GameObject bot = Child("Bot", Group(segment, 1), x, z);
		bot.AddComponent<BotEnemy>();
		SceneKit.Box(bot, new Vector3(1f, 2f, 1f), true).center = Vector3.up;
	}

	static Obstacle Block(GameObject parent, string name, float x, float z, float width, float y, float height, ObstacleType type, DeathAnimation death)
	{
		GameObject block = Child(name, parent, x, z);
		// y is the box centre's height and height its size, while depth along the road is always
		// 1. The Rock box, for example, spans y 0 to 1.
		SceneKit.Box(block, new Vector3(width, height, 1f), true).center = new Vector3(0f, y, 0f);
		Obstacle obstacle = block.AddComponent<Obstacle>();
		obstacle.obstacleType = type;
		obstacle.deathAnimation = death;
		return obstacle;
	}

	static GameObject Pickup(string name, GameObject parent, float x, float z, bool isCoin, BonusItemType bonus)
	{
		GameObject pickup = Child(name, parent, x, z);
		SceneKit.Box(pickup, Vector3.one, true);
		Pickup p = pickup.AddComponent<Pickup>();
		// Coins are marked through isCoin; their bonus is value 0.
		p.coin = isCoin;
		p.bonus = bonus;
		return pickup;
	}
}

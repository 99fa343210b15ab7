// The game scene's jobs, each driven through the example's scene by input, clicks and frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Shared helpers for tests that run the game scene. The short static properties are read again at
/// each use and never cached, so a helper called after a scene load reaches whatever singleton is
/// current then.
/// </summary>
public abstract class RunTest : GameTest
{
	protected static PlayerController P => PlayerController.instance;
	protected static GameController G => GameController.instance;
	protected static PlayerDataHelper D => PlayerDataHelper.instance;
	protected static PlayerMovement M => P.GetComponent<PlayerMovement>();
	/// <summary>
	/// The player's sideways position, which the tests compare with the lane offsets -1.5, 0 and
	/// 1.5.
	/// </summary>
	protected static float X => P.transform.position.x;

	// A player past the tutorial, with level completed at 1..done, starts level at difficulty d.
	protected static void Play(string level = "Level1", int d = 1, int done = 0, Action setup = null)
	{
		// The menu scene is loaded first so the player data is edited before the game scene loads
		// and reads it.
		LoadScene(0);
		D.TutorialDone = true;
		// Completes difficulties 1 to done in order; done = 2 completes 1 and 2, and done = 0
		// skips the loop.
		for (int i = 1; i <= done; i++)
			D.CompleteLevel(level, i, new LevelMissions());
		// Setup runs after the completions, so it can add to or override them, and before scene 1
		// loads.
		setup?.Invoke();
		GlobalGameController.instance.currentLevel = level;
		GlobalGameController.instance.currentLevelDifficulty = d;
		LoadScene(1);
	}

	protected static void Key(string axis, float value)
	{
		// The axis is set, then the scene advances 0.07 s so the input is read before the caller
		// goes on.
		StandIn.SetAxis(axis, value);
		StandIn.Run(0.07f);
	}

	protected static void Press(string button)
	{
		StandIn.PressButton(button);
		StandIn.Run(0.07f);
	}

	// A trigger box with T in the player's lane, z ahead.
	protected static T Ahead<T>(float z = 3f) where T : Component
	{
		// For a player at (0, 0, 10) and z = 3, the box sits at (0, 1, 13). The collider is added
		// before T, and T is returned so the caller can move or resize it.
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.position = P.transform.position + new Vector3(0f, 1f, z);
		go.AddComponent<BoxCollider>().isTrigger = true;
		return go.AddComponent<T>();
	}

	protected static void Block()
	{
		// Half a second lets the running player reach the obstacle placed 3 m ahead.
		Ahead<Obstacle>();
		StandIn.Run(0.5f);
	}

	protected static void Die()
	{
		// Hits repeat until the player is dead, because one hit may only cost the mount, as
		// Obstacles_MountLostAndBack shows; the extra frame lets the death show on screen.
		while (P.alive)
			M.Hit(DeathAnimation.Front, ObstacleType.Rock);
		StandIn.Frame();
	}

	/// <summary>
	/// Counts the scene's components of type T that pass the filter; b =&gt; true counts all of
	/// them.
	/// </summary>
	protected static int Active<T>(Func<T, bool> which) where T : Component => Object.FindObjectsOfType<T>().Count(which);
}

public class GameJobTests : RunTest
{
	[Fact]
	public void RunAndSteer_KeysAndSwipesSwitchLanes_DistanceAndGoldGrowOnHud()
	{
		Play();
		Key("Horizontal", -1);
		StandIn.Run(0.2f);
		Assert.Equal(-1.5f, X, 2);
		Program.Swipe("right");
		StandIn.Run(0.2f);
		Assert.Equal(0f, X, 2);
		StandIn.AddTouch(TouchPhase.Began, new Vector2(100, 500)); // a quick tap, then a touch on the HUD
		StandIn.Frame();
		StandIn.AddTouch(TouchPhase.Ended, new Vector2(100, 500));
		StandIn.Frame();
		// The flag is raised only for this one touch, so later input is not treated as being over
		// the HUD.
		StandIn.pointerOverUI = true;
		Program.Touch(new Vector2(500, 500), TouchPhase.Stationary);
		StandIn.pointerOverUI = false;
		StandIn.Run(0.2f);
		Assert.Equal(0f, X, 2);
		// Picks the nearest coin more than 3 m ahead. Dividing its x by 1.5 gives the axis value
		// for its lane: x = 1.5 gives 1 and x = -1.5 gives -1.
		Pickup coin = Object.FindObjectsOfType<Pickup>().Where(p => p.coin && p.transform.position.z > P.transform.position.z + 3f)
			.OrderBy(p => p.transform.position.z).First();
		if (coin.transform.position.x != 0f)
			Key("Horizontal", coin.transform.position.x / 1.5f);
		StandIn.Run(1.5f);
		Assert.True(P.gold > 0);
		// The HUD shows whole gold, and the distance over the level's length, which is 300 for
		// Level1.
		Assert.Equal(((int)P.gold).ToString(), Text("Gold"));
		Assert.True(G.Distance > 15f);
		Assert.Equal((int)G.Distance + "/300", Text("Distance"));
	}

	[Theory]
	[InlineData(1, 1, "5/6")]
	[InlineData(0, 3, "1/2")] // the shotgun's three pellets take one shell
	[InlineData(2, 1, "18/20")] // the machinegun fires on by itself
	[InlineData(3, 1, "0/1")]
	public void ShootEachWeaponType_FiresItsBulletsSpendsAmmoAndReloads(int weapon, int bullets, string ammo)
	{
		// Weapon 1 is equipped as it is; any other weapon is upgraded first.
		Play(setup: () => { if (weapon != 1) D.UpgradeWeapon(weapon); D.EquipWeapon(weapon); });
		// Read before firing, so it can be compared with the count after the 4.2 s reload.
		string full = Text("Ammo");
		// Keeps obstacles from ending the run during the 4.4 s the scene runs.
		P.TempInvincibleOn(9f);
		StandIn.PressButton("AButton");
		StandIn.Run(0.04f);
		Assert.Equal(bullets, Active<Bullet>(b => true));
		StandIn.Run(0.15f);
		Assert.Equal(ammo, Text("Ammo"));
		Press("AButton"); // stops the machinegun
		StandIn.Run(4.2f);
		Assert.Equal(full, Text("Ammo"));
	}

	[Fact]
	public void Obstacles_MountLostAndBack_DeathRevivesGameOverRestartMenu()
	{
		Play(setup: () => D.Crystals = 1);
		// A box 1 wide, moved 1.5 to the right, covers only the right lane. The loop waits until
		// it is 2.5 m ahead.
		Obstacle side = Ahead<Obstacle>(14f);
		side.transform.position += Vector3.right * 1.5f;
		side.GetComponent<BoxCollider>().size = new Vector3(1f, 2f, 3f);
		while (side.transform.position.z > P.transform.position.z + 2.5f)
			StandIn.Frame();
		Assert.True(side.obstaclePosition.right); // marked by the lane's detector
		Key("Horizontal", 1);
		StandIn.Run(0.3f);
		Assert.Equal(0f, X, 2); // bumped back
		Assert.True(P.Mounted);
		Block();
		Assert.False(P.Mounted);
		Assert.True(Shown("MountTimer"));
		M.ReduceMountTime(20f); // the vehicle's 20 s respawn, spent at once
		StandIn.Frame();
		Assert.True(P.Mounted);
		// From here the mount is lost on the first block and the second block kills.
		StandIn.Run(2f);
		Block();
		StandIn.Run(2f);
		Block();
		Assert.False(P.alive);
		Assert.True(Shown("RevivePanel"));
		// After 1 s the countdown reads 4, so it starts from 5 s.
		StandIn.Run(1f);
		Assert.Equal("Game Over in 4 seconds..", Text("GameOverIn"));
		Click("ReviveCrystalsButton");
		Assert.False(Shown("RevivePanel"));
		// The single crystal set in setup pays for the revive.
		Assert.Equal(0, D.Crystals);
		Assert.Equal(GameState.STATE_PLAYING, G.gameState);
		StandIn.Run(3.1f);
		Block();
		Click("ReviveAdButton");
		Assert.True(P.alive);
		Assert.Equal(GameState.STATE_PLAYING, G.gameState);
		StandIn.Run(3.1f);
		Block();
		// With no crystals left, the crystal revive only leads to the out-of-crystals prompt, and
		// its OK button leads on to game over.
		Click("ReviveCrystalsButton");
		Click("OutOfCrystalsOkButton");
		Assert.True(Shown("GameOverPanel"));
		Click("RestartButton");
		Assert.False(Shown("GameOverPanel"));
		Assert.True(P.alive);
		Assert.True(P.Mounted);
		Assert.True(G.Distance < 1f);
		Assert.Equal(GameState.STATE_PLAYING, G.gameState);
		Click("PauseButton");
		Click("PauseMenuButton");
		Assert.True(Shown("BaseButtonsPanel"));
	}

	[Fact]
	public void PowerUpTimers_HorseshoeMount_BullAfter20Kills()
	{
		Play(setup: () => D.CompleteLevel("Level10", 1, new LevelMissions()));
		// Steers into the lane of the nearest FastReload pickup and fires once before reaching it.
		Pickup reload = Object.FindObjectsOfType<Pickup>().Where(p => p.bonus == BonusItemType.FastReload).OrderBy(p => p.transform.position.z).First();
		Key("Horizontal", reload.transform.position.x / 1.5f);
		while (reload.transform.position.z > P.transform.position.z + 2f)
			StandIn.Frame();
		Press("AButton");
		StandIn.Run(0.3f);
		Assert.Equal("6/6", Text("Ammo")); // refilled as it is picked up
		Assert.Single(UIController.instance.bonusPanel.GetComponentsInChildren<BonusTimerUI>());
		// Restarts the run, so the single timer checked next belongs to DoubleCoins.
		G.NewGame(false);

		Pickup bonus = Ahead<Pickup>();
		bonus.coin = false;
		bonus.bonus = BonusItemType.DoubleCoins;
		StandIn.Run(0.4f);
		Assert.Single(UIController.instance.bonusPanel.GetComponentsInChildren<BonusTimerUI>());
		float gold = P.gold;
		Ahead<Pickup>();
		StandIn.Run(0.4f);
		// With double coins active, one default pickup adds 2 gold.
		Assert.Equal(gold + 2, P.gold);

		Block();
		Press("YButton");
		Assert.True(P.Mounted);
		Assert.False(Find<Button>("HorseshoeButton").interactable);

		// Twenty bots, each given 99 damage, unlock the bull.
		for (int i = 0; i < 20; i++)
			new GameObject("Bot").AddComponent<BotEnemy>().TakeDamage(99);
		Assert.True(Find<Button>("BullButton").interactable);
		Press("XButton");
		Assert.True(P.BullON && Shown("BullTimer"));
		Assert.Equal(2f, P.speedMod);
		StandIn.Run(5.1f);
		Assert.False(P.BullON || Shown("BullTimer"));
		Assert.Empty(UIController.instance.bonusPanel.GetComponentsInChildren<BonusTimerUI>());
		Assert.InRange(Find<Image>("HorseshoeFill").fillAmount, 0.8f, 0.95f);
	}

	[Fact]
	public void LevelFlow_RoadBotsCoinsRocks_BossRewardLevelEnd_NextLevelAtItsDifficulty()
	{
		Play(setup: () => D.CompleteLevel("Level2", 1, new LevelMissions()));
		P.TempInvincibleOn(9f);
		StandIn.Run(3.5f);
		float z = P.transform.position.z;
		// The farthest segment's position plus 30 must reach at least 120 m past the player.
		Assert.True(Object.FindObjectsOfType<LevelSegment>().Max(s => s.transform.position.z) + 30f >= z + 120f);
		Assert.True(Active<BotEnemy>(b => b.transform.position.z > z) > 0);
		Vector3 jump = Object.FindObjectsOfType<TrajectoryGenerator>().First().transform.position;
		// At least 8 raised coins lie within 30 m past the first trajectory generator.
		Assert.True(Active<Pickup>(p => p.coin && p.transform.position.y > 0.1f && p.transform.position.z > jump.z && p.transform.position.z < jump.z + 30f) >= 8); // coins along a jump's arc
		Assert.True(Shown("FallingRock(Clone)"));

		// 300 is Level1's full length, which brings on the boss with 130 health.
		G.AddDistance(300f);
		StandIn.Frame();
		Slider health = Find<Slider>("BossHealth");
		Assert.Equal(130f, health.value);
		Press("AButton");
		StandIn.Run(0.3f);
		Assert.InRange(health.value, 1f, 129f);
		float gold = P.gold;
		Object.FindObjectOfType<Boss>().TakeDamage((int)health.value);
		Assert.True(Shown("BossDefeatedPanel"));
		Assert.False(Shown("BossHealth"));
		Assert.Equal(gold + 120f, P.gold);
		Assert.True(D.IsBossDefeated("Level1", 1));

		StandIn.Run(3f);
		LevelSegment exit = Object.FindObjectsOfType<LevelSegment>().First(s => s.transitionSegment);
		P.transform.position = exit.transform.position + Vector3.forward * 12f;
		StandIn.Run(0.5f);
		// Difficulty 0 marks Level2 as opened.
		Assert.True(D.IsLevelCompleted("Level1", 1) && D.IsLevelCompleted("Level2", 0));
		Assert.True(Shown("LevelCompletedPanel"));
		Assert.Equal("Level2", Text("NextLevel"));
		Assert.False(Find<Button>("VeteranButton").interactable);
		Click("HardButton");
		Assert.Equal("HARD", Text("Difficulty"));
		Click("ContinueButton");
		Assert.Equal("Level2", G.currentLevel.levelName);
		Assert.Equal(GameState.STATE_PLAYING, G.gameState);
		// 450 is Level2's length.
		Assert.Equal("0/450", Text("Distance"));
	}

	[Fact]
	public void InfiniteMode_RewardAtEachTransition_TopScoreKept()
	{
		Play("LevelInfinite");
		P.TempInvincibleOn(9f);
		StandIn.Run(1f);
		// Moving the player to z = 290 makes the next 3 s run into a transition, which pays 100
		// gold.
		P.transform.position = new Vector3(0f, 0f, 290f);
		StandIn.Run(3f);
		Assert.True(Shown("InfiniteRewardPanel"));
		Assert.Equal("100", Text("InfiniteReward"));
		Assert.True(P.gold >= 100f);
		int distance = (int)G.Distance;
		// In endless mode the distance has no length after it.
		Assert.Equal(distance.ToString(), Text("Distance"));
		Click("PauseButton");
		Click("PauseRestartButton");
		Assert.Equal(distance, D.GetVariable("TopScore"));
		StandIn.Run(1f);
		Click("PauseButton");
		Click("PauseMenuButton");
		Assert.Equal(distance, D.GetVariable("TopScore")); // the shorter run keeps the best
	}

	[Fact]
	public void Tutorial_HintLocksOtherControls_RollsBackInsteadOfDying()
	{
		// TutorialDone is left unset here, so the tutorial runs.
		LoadScene(1);
		StandIn.Run(3.4f);
		Assert.Equal("SWIPE LEFT", Text("TutorialText"));
		Program.Swipe("right");
		StandIn.Run(0.2f);
		Assert.Equal(0f, X);
		StandIn.Run(1.6f);
		Assert.True(P.RollingBack);
		while (P.RollingBack)
			StandIn.Frame();
		Assert.InRange(P.transform.position.z, 29.9f, 30.5f); // 2 m before the lesson's node
		Program.Swipe("left");
		StandIn.Run(2.5f);
		Assert.Equal(-1.5f, X, 2);
		Assert.True(P.transform.position.z > 52f);
		Assert.Equal(0f, G.Distance);
	}
}

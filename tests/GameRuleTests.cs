// The rules the game scene's jobs rest on (RunTest's helpers are in GameJobTests.cs).
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameRuleTests : RunTest
{
	// move: 1 jumped, -1 sliding, 0 running.
	[Theory]
	[InlineData(true, false, false, 0, true)]
	[InlineData(true, false, false, 1, false)]
	[InlineData(true, false, false, -1, true)]
	[InlineData(false, true, false, -1, false)]
	[InlineData(false, true, false, 1, true)]
	[InlineData(true, true, false, 1, false)]
	[InlineData(true, true, false, -1, false)]
	[InlineData(true, true, false, 0, true)]
	[InlineData(false, false, false, 1, true)]
	[InlineData(false, false, true, 0, false)]
	[InlineData(false, false, true, 1, true)]
	public void CheckObstacleHit_PassesOnlyWithTheMoveTheObstacleAsks(bool jumping, bool dodging, bool notJumping, int move, bool hit)
	{
		Play();
		if (move != 0)
			Key("Vertical", move);
		Assert.Equal(hit, M.CheckObstacleHit(jumping, dodging, notJumping));
	}

	// Switching from the centre lane to the right one when an obstacle, marked by the lanes' detectors, is met.
	[Theory]
	[InlineData(1.5f, 1f, 0f, true, 1)] // only the lane entered is blocked: bumped back to the lane left
	[InlineData(0f, 4.5f, 1.5f, false, 0)] // across the road: a real hit costs the mount
	[InlineData(0f, 1f, 1.5f, true, 0)] // only the lane left is blocked: nothing
	public void HitObstacle_WhileSwitchingLanes_SideBumpOrHit(float obstacleX, float width, float x, bool mounted, int bumps)
	{
		Play();
		Obstacle obstacle = Ahead<Obstacle>(14f);
		obstacle.transform.position += Vector3.right * obstacleX;
		obstacle.GetComponent<BoxCollider>().size = new Vector3(width, 1f, 1f);
		while (obstacle.transform.position.z > P.transform.position.z + 6f)
			StandIn.Frame();
		Key("Horizontal", 1);
		Assert.True(M.Moving);
		M.HitObstacle(obstacle.obstaclePosition, DeathAnimation.Front, ObstacleType.Rock);
		StandIn.Run(0.3f);
		Assert.Equal(x, X, 2);
		Assert.Equal(mounted, P.Mounted);
		Assert.Equal(bumps, D.GetAchievementGroupSaveByID(AchievementController.SIDE_BUMP).currentAmount);
	}

	[Theory]
	[InlineData(false, 0f, "6/6")]
	[InlineData(true, -1.5f, "5/6")]
	public void TutorialLocks_HoldOnlyWhileTheTutorialRuns(bool done, float x, string ammo)
	{
		LoadScene(1);
		D.TutorialDone = done;
		TutorialController.instance.SetControlsLocks(true, true, true, true, true);
		Key("Horizontal", -1);
		Press("AButton");
		StandIn.Run(0.2f);
		Assert.Equal(x, X, 2);
		Assert.Equal(ammo, Text("Ammo"));
	}

	// Dies three times: revived by an ad, then with crystals, then looks at the revive panel.
	[Theory]
	[InlineData("LevelInfinite", "2</color> CRYSTALS", false)]
	[InlineData("Level1", "1</color> CRYSTAL", true)]
	public void Revive_InfiniteModeDoublesThePriceAndAllowsOneVideo(string level, string price, bool video)
	{
		Play(level, setup: () => D.Crystals = 5);
		Die();
		Click("ReviveAdButton");
		Die();
		Click("ReviveCrystalsButton");
		Die();
		Assert.EndsWith(price, Text("ReviveCrystals"));
		Assert.Equal(video, Find<Button>("ReviveAdButton").interactable);
		Assert.Equal(4, D.Crystals);
	}

	[Fact]
	public void RevivePanel_LeftAloneForGameOverTime_GivesWayToGameOver()
	{
		Play();
		Die();
		StandIn.Run(4.8f);
		Assert.True(Shown("RevivePanel"));
		StandIn.Run(0.4f);
		Assert.False(Shown("RevivePanel"));
		Assert.True(Shown("GameOverPanel"));
	}

	[Theory]
	[InlineData(1, false, 5f)]
	[InlineData(1, true, 10f)]
	[InlineData(3, true, 20f)] // double coins and the veteran cash multiplier of 2
	public void AddGold_StacksDoubleCoinsOnceAndTheLevelsCashMultiplier(int d, bool doubleCoins, float gold)
	{
		Play("Level1", d, d - 1);
		if (doubleCoins)
		{
			P.SetBonus(BonusItemType.DoubleCoins);
			P.SetBonus(BonusItemType.DoubleCoins);
		}
		P.gold = 0f;
		P.AddGold(5);
		P.AddGold(3, false);
		Assert.Equal(gold + 3f, P.gold);
	}

	[Theory]
	[InlineData(3, 1, 2)]
	[InlineData(3, 0, 1)]
	[InlineData(3, 2, 3)]
	public void LevelDifficulty_StepsDownToOneAboveTheHighestCompleted(int asked, int completed, int used)
	{
		Play("Level2", asked, completed);
		Assert.Equal(used, G.currentLevel.levelDifficulty);
		Assert.False(D.IsLevelCompleted("Level2", 0)); // completed or not, Level2 was never opened
		Assert.True(D.IsLevelCompleted("Level1", 0));
	}

	[Fact]
	public void LevelEnd_RecordsTheMissionsOfItsDifficultyThatWereMet_PaysEachOnce()
	{
		Play("Level1", 2, 1);
		Press("AButton");
		G.kills = 1;
		G.botsMet = 2;
		P.gold = 0f;
		int gold = D.Gold, crystals = D.Crystals;
		G.LoadNextLevel();
		LevelMissions done = D.GetCompletedLevelMissions("Level1", 1);
		Assert.True(done.killHalf && done.pistol);
		Assert.False(done.cashCollect); // met, but no mission at difficulty 2
		Assert.Equal(gold + 300, D.Gold); // two missions of 100 gold, times the cash multiplier 1.5
		Assert.Equal(crystals + 2, D.Crystals);
		G.LoadNextLevel();
		Assert.Equal(gold + 300, D.Gold);
		Assert.Equal(crystals + 2, D.Crystals);
	}

	// Level1's boss was beaten at NORMAL before.
	[Theory]
	[InlineData(1, 130f, 0f)]
	[InlineData(3, 260f, 360f)] // the modifiers' ratio 2.0 / 1.0; a first win at VETERAN pays its reward
	public void Boss_HealthScaledByTheDifficulty_RewardPaidAtTheFirstDefeatOnly(int d, float health, float reward)
	{
		Play("Level1", d, d - 1, () => D.SetBossDefeated("Level1", 1));
		G.AddDistance(G.LevelDistance);
		StandIn.Frame();
		Assert.Equal(health, Find<Slider>("BossHealth").maxValue);
		float gold = P.gold;
		Object.FindObjectOfType<Boss>().TakeDamage((int)health);
		Assert.Equal(gold + reward, P.gold);
		Assert.True(D.IsBossDefeated("Level1", d));
	}
}

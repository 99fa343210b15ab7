using UnityEngine;

// The level's end boss: keeps ahead of the player until its health is gone.
public class Boss : MonoBehaviour
{
	const float AHEAD = 20f;

	public int health = 300; // at a difficulty modifier of 1
	public int[] bossGoldReward = { 100, 200, 300 }; // per difficulty

	int hp;

	void OnEnable()
	{
		hp = Mathf.RoundToInt(health * GameController.instance.currentLevel.LevelHPMultiplier);
		UIController.instance.SetMaxBossHealth(hp);
	}

	void Update()
	{
		if (GameController.instance.gameState != GameState.STATE_PLAYING)
			return;
		Vector3 position = transform.position;
		position.z = PlayerController.instance.transform.position.z + AHEAD;
		transform.position = position;
	}

	public void TakeDamage(int damage)
	{
		if (hp <= 0)
			return;
		hp = Mathf.Max(hp - damage, 0);
		UIController.instance.SetBossHealth(hp);
		if (hp > 0)
			return;
		LevelData level = GameController.instance.currentLevel;
		// The reward is paid at the first defeat at each difficulty only.
		if (!PlayerDataHelper.instance.IsBossDefeated(level.levelName, level.levelDifficulty))
			PlayerController.instance.AddGold(bossGoldReward[level.levelDifficulty - 1], false);
		PlayerDataHelper.instance.SetBossDefeated(level.levelName, level.levelDifficulty);
		UIController.instance.SetBossDefeated();
		PlayerController.instance.PlayBossDefeated();
		GameController.instance.BossDefeated();
		gameObject.SetActive(false);
	}
}

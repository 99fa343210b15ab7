using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelDifficultyModifiers
{
	/// <summary>
	/// Each array is indexed by levelDifficulty - 1, so difficulty 1..3 maps to indices 0..2 and
	/// every array needs at least as many entries as there are difficulties.
	/// </summary>
	public float[] DifficultyModifier = new float[] {1.0f, 1.5f, 2.0f};
	public float[] LevelLengthModifier = new float[] {1.0f, 1.5f, 2.0f};
	public float[] LevelSpeedModifier = new float[] {1.0f, 1.2f, 1.4f};
	
}

public class LevelData : MonoBehaviour
{
	const int LEVEL_CURVE_SCALE = 1;

	public string levelName; // the name of the level
	public bool infinite; // is this the infinite level
	
	[HideInInspector] public int levelDifficulty;

	public LevelDifficultyModifiers levelDifficultyModifiers;
	
	
	public LevelSpeed levelSpeed; // determines the speed of running for current level
	
	public AnimationCurve levelBlocks = new AnimationCurve(new Keyframe(0,0), new Keyframe(100,1)); // the curve of blocks to be used in the level
	public AnimationCurve levelBlocksDifficulty = new AnimationCurve(new Keyframe(0,0), new Keyframe(100,1)); // the curve of block difficulty to be used in the level

	public List<GameObject> botsVariants; // list of bots which will be spawned during the level
	public List<LevelBossInfo> levelBosses;

	public LevelData nextLevel;
	[Range(0, 100)]
	public int meleeRangedBotsDistribution = 50;

	public List<GameObject> environmentPrefabs; // list of prefabs which make up the lighting and dynamic objects of the level. Unnecessary things are turned off when segments are populated.

	public GameObject levelTransitionBlock;

	public AudioClip music;
	public bool reverb;

	/// <summary>
	/// Picks at random until a bot's enemyType is ENEMY_BOTH or the requested type; loops forever
	/// if botsVariants has no such entry, and Random.Range fails on an empty list.
	/// </summary>
	public GameObject GetRandomEnemyPrefab(EnemyType enemyType)
	{
		int rand;

		do
		{
			rand = Random.Range(0, botsVariants.Count);
		}
		while (botsVariants[rand].GetComponent<BotEnemy>().enemyType != EnemyType.ENEMY_BOTH && botsVariants[rand].GetComponent<BotEnemy>().enemyType != enemyType);

		return botsVariants[rand];
	}

	/// <summary>
	/// Used as the divisor for distance, so a zero modifier gives infinite or NaN curve positions.
	/// </summary>
	public float LevelLength
	{
		get
		{
			return levelDifficultyModifiers.LevelLengthModifier[levelDifficulty - 1];
		}
	}

	public float LevelLengthMultiplier
	{
		get
		{
			return levelDifficultyModifiers.LevelLengthModifier[levelDifficulty - 1];
		}
	}

	public float LevelHPMultiplier
	{
		get
		{
			return levelDifficultyModifiers.DifficultyModifier[levelDifficulty - 1];
		}
	}

	public float LevelCashMultiplier
	{
		get
		{
			return levelDifficultyModifiers.DifficultyModifier[levelDifficulty - 1];
		}
	}

	public float GetLevelCashMultiplier(LevelDifficulty difficulty)
	{
		return levelDifficultyModifiers.DifficultyModifier[(int) difficulty - 1];
	}

	/// <summary>
	/// Lerp clamps distance/LevelLength to 0..1; e.g. min 10, max 20, halfway, difficulty 2 gives
	/// 15 * 1.2 = 18.
	/// </summary>
	public float GetSpeedAtDistance(float distance)
	{
		return Mathf.Lerp(levelSpeed.min, levelSpeed.max, distance / LevelLength)*levelDifficultyModifiers.LevelSpeedModifier[levelDifficulty - 1];
	}

	/// <summary>
	/// The curve's x-axis is the fraction of level length, and its y-value is rounded to a block
	/// index.
	/// </summary>
	public int GetBlockAtDistance(float distance)
	{
		return Mathf.RoundToInt(levelBlocks.Evaluate(distance/LevelLength*LEVEL_CURVE_SCALE));
	}

	public int GetBlocksDifficultyAtDistance(float distance)
	{
		return Mathf.RoundToInt(levelBlocksDifficulty.Evaluate(distance/LevelLength*LEVEL_CURVE_SCALE));
	}

	/// <summary>
	/// Steps the requested difficulty down until the level was completed at the difficulty below
	/// it, never below 1; e.g. asking for 3 with only difficulty 1 completed yields 2.
	/// </summary>
	void Awake()
	{
		int diffToUse = GlobalGameController.instance.currentLevelDifficulty;
		
		while(!PlayerDataHelper.instance.IsLevelCompleted(levelName, diffToUse - 1) && diffToUse > 1)
		{
			diffToUse--;
		}
		
		levelDifficulty = diffToUse;
	}
}

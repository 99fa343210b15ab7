using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

// The run: level, distance, road, boss fight, level end and the run's state.
public class GameController : MonoBehaviour
{
	public static GameController instance = null;

	const int LEVEL_LENGTH = 300; // meters to the boss at a length multiplier of 1
	const float ROAD_AHEAD = 120f; // about four segments laid ahead of the player
	const float ROAD_BEHIND = 30f; // segments this far behind the player are retired
	const float BOSS_AHEAD = 20f;
	const int INFINITE_REWARD = 100; // gold per transition reached in infinite mode

	public GameObject levels; // the level objects (LevelData), found by GlobalGameController's level name
	public LevelData tutorialLevel; // played first until the tutorial is done
	public AudioMixerSnapshot pausedSnapshot;
	public AudioMixerSnapshot unpausedSnapshot;
	public AudioSource musicSource;

	[HideInInspector] public GameState gameState = GameState.STATE_MENU;
	[HideInInspector] public LevelData currentLevel;
	[HideInInspector] public bool BossFight;
	[HideInInspector] public bool BossFightActive;

	// What the level's missions count.
	[HideInInspector] public int kills;
	[HideInInspector] public int botsMet;
	[HideInInspector] public int coinsPicked;
	[HideInInspector] public int coinsMissed;
	[HideInInspector] public bool weaponUsed;

	LevelData startLevel;
	bool nextLevelPending;
	float distance;
	List<LevelSegment> road = new List<LevelSegment>();
	float roadEnd;
	float levelStartZ;
	float transitionAt; // road distance into the level where the transition block is laid
	GameObject boss;

	public bool Infinite { get { return currentLevel.infinite; } }
	public float GoldMultiplier { get { return currentLevel.LevelCashMultiplier; } }
	public float Distance { get { return distance; } }
	public int LevelDistance { get { return Mathf.RoundToInt(LEVEL_LENGTH * currentLevel.LevelLengthMultiplier); } }
	public float PlayerSpeed { get { return currentLevel.GetSpeedAtDistance(distance / LevelDistance * currentLevel.LevelLength); } }
	public long TopScore { get { return PlayerDataHelper.instance.GetVariable("TopScore"); } }

	void Awake()
	{
		if (instance == null)
			instance = this;
		else
			Destroy(gameObject);

		startLevel = tutorialLevel;
		if (PlayerDataHelper.instance.TutorialDone)
			foreach (LevelData level in levels.GetComponentsInChildren<LevelData>())
				if (level.levelName == GlobalGameController.instance.currentLevel)
					startLevel = level;
		currentLevel = startLevel;
	}

	void OnEnable()
	{
		EventManager.StartListening("Pause", OnPause);
		EventManager.StartListening("UnPause", OnUnPause);
		EventManager.StartListening("GameOver", OnGameOver);
		EventManager.StartListening("Revive", OnRevive);
	}

	void OnDisable()
	{
		EventManager.StopListening("Pause", OnPause);
		EventManager.StopListening("UnPause", OnUnPause);
		EventManager.StopListening("GameOver", OnGameOver);
		EventManager.StopListening("Revive", OnRevive);
	}

	void Start()
	{
		NewGame(true);
	}

	// Starts a run: from the scene's first level (true) or again in the level being played (false).
	public void NewGame(bool fromStartLevel)
	{
		if (fromStartLevel)
			currentLevel = startLevel;
		foreach (CowboyAchievementInfo group in PlayerDataHelper.instance.GetAchievementsDataInfo)
			if (group.oneRunAchievement)
				PlayerDataHelper.instance.GroupAchievSet(group.groupID, 0);
		ClearRoadAfter(float.MinValue);
		StartLevel(currentLevel, 0f);
		gameState = GameState.STATE_PLAYING;
		EventManager.TriggerEvent("NewGame");
		PlayerController.instance.GetComponent<PlayerSound>().PlayStartSound();
		LayRoad();
	}

	void StartLevel(LevelData level, float startZ)
	{
		currentLevel = level;
		levelStartZ = startZ;
		distance = 0f;
		BossFight = false;
		BossFightActive = false;
		if (boss != null)
			boss.SetActive(false);
		UIController.instance.bossHealthBar.gameObject.SetActive(false);
		transitionAt = Infinite ? LevelDistance : float.MaxValue;
		kills = botsMet = coinsPicked = coinsMissed = 0;
		weaponUsed = false;
		musicSource.clip = level.music;
		musicSource.loop = true;
		musicSource.bypassReverbZones = !level.reverb;
		musicSource.Play();
	}

	public void AddDistance(float d)
	{
		int before = (int)distance;
		distance += d;
		if ((int)distance > before)
			PlayerDataHelper.instance.GroupAchievIncrement(AchievementController.NOSHOOTING_RUN, (int)distance - before);
	}

	void Update()
	{
		if (gameState != GameState.STATE_PLAYING)
			return;
		LayRoad();
		if (!Infinite && !BossFight && distance >= LevelDistance)
		{
			BossFight = true;
			BossFightActive = true;
			UIController.instance.bossHealthBar.gameObject.SetActive(true);
			Vector3 position = new Vector3(0f, 0f, PlayerController.instance.transform.position.z + BOSS_AHEAD);
			boss = ObjectPooler.instance.GetPooledObject(currentLevel.levelBosses[0].boss, position, Quaternion.identity, true);
		}
	}

	// Keeps segments laid end to end ahead of the player and retires those left behind.
	void LayRoad()
	{
		float playerZ = PlayerController.instance.transform.position.z;
		while (road.Count > 0 && road[0].transform.position.z + road[0].length < playerZ - ROAD_BEHIND)
		{
			road[0].gameObject.SetActive(false);
			road.RemoveAt(0);
		}
		while (roadEnd < playerZ + ROAD_AHEAD)
		{
			float z = roadEnd - levelStartZ;
			GameObject prefab;
			if (z >= transitionAt)
			{
				prefab = currentLevel.levelTransitionBlock;
				transitionAt = Infinite ? transitionAt + LevelDistance : float.MaxValue;
			}
			else
			{
				int block = currentLevel.GetBlockAtDistance(z / LevelDistance * 100 * currentLevel.LevelLength);
				prefab = currentLevel.environmentPrefabs[Mathf.Clamp(block, 0, currentLevel.environmentPrefabs.Count - 1)];
			}
			LevelSegment segment = ObjectPooler.instance.GetPooledObject(prefab, new Vector3(0f, 0f, roadEnd), Quaternion.identity, true).GetComponent<LevelSegment>();
			road.Add(segment);
			roadEnd += segment.length;
		}
	}

	// Retires the segments starting beyond z; the road goes on from the last one kept.
	void ClearRoadAfter(float z)
	{
		for (int i = road.Count - 1; i >= 0 && road[i].transform.position.z > z; i--)
		{
			road[i].gameObject.SetActive(false);
			road.RemoveAt(i);
		}
		roadEnd = road.Count > 0 ? road[road.Count - 1].transform.position.z + road[road.Count - 1].length : 0f;
	}

	// The boss is beaten: the level's transition block comes next on the road.
	public void BossDefeated()
	{
		BossFightActive = false;
		UIController.instance.bossHealthBar.gameObject.SetActive(false);
		transitionAt = 0f;
	}

	public void PauseGame(bool pause)
	{
		EventManager.TriggerEvent(pause ? "Pause" : "UnPause");
		(pause ? pausedSnapshot : unpausedSnapshot).TransitionTo(0.1f);
	}

	void OnPause()
	{
		if (gameState == GameState.STATE_PLAYING)
			gameState = GameState.STATE_PAUSED;
	}

	// Leaving the level completed panels goes on in the next level.
	void OnUnPause()
	{
		if (gameState != GameState.STATE_PAUSED)
			return;
		if (nextLevelPending)
		{
			nextLevelPending = false;
			ClearRoadAfter(PlayerController.instance.transform.position.z);
			StartLevel(currentLevel.nextLevel, roadEnd);
		}
		gameState = GameState.STATE_PLAYING;
	}

	void OnGameOver()
	{
		gameState = GameState.STATE_GAMEOVER;
		UIController.instance.revivePanel.SetActive(true);
	}

	void OnRevive()
	{
		UIController.instance.revivePanel.SetActive(false);
		gameState = GameState.STATE_PLAYING;
	}

	// The level's transition: records the level and its missions, then the next level's difficulty.
	public void LoadNextLevel()
	{
		PlayerDataHelper data = PlayerDataHelper.instance;
		LevelData level = currentLevel;
		if (level == tutorialLevel)
		{
			data.TutorialDone = true;
			TutorialController.instance.SetControlsLocks(false, false, false, false, false);
			TutorialController.instance.tutorialPanel.SetText("");
		}
		else
		{
			WeaponType weapon = data.GetCurrentWeaponType;
			LevelMissions met = new LevelMissions();
			met.pistol = weaponUsed && weapon == WeaponType.WEAPON_PISTOL;
			met.shotgun = weaponUsed && weapon == WeaponType.WEAPON_SHOTGUN;
			met.machinegun = weaponUsed && weapon == WeaponType.WEAPON_MACHINEGUN;
			met.rocket = weaponUsed && weapon == WeaponType.WEAPON_EXPLOSIVE;
			met.killHalf = kills * 2 >= botsMet;
			met.noKills = kills == 0;
			met.cashCollect = coinsPicked >= 0.8f * (coinsPicked + coinsMissed);
			int horseshoe = data.GetHorseShoeLevel();
			data.CompleteLevel(level.levelName, level.levelDifficulty, met);
			if (data.GetHorseShoeLevel() > horseshoe)
				UIController.instance.horseshoeGranted = true;
		}
		if (level.nextLevel != null)
			data.OpenLevel(level.nextLevel.levelName);
		StorePlayerData();
		UIController.instance.SetLevelCompleted();
		if (level.nextLevel == null)
		{
			UIController.instance.ShowEndGamePanel();
			return;
		}
		UIController.instance.ShowDifficultySelection(true);
		nextLevelPending = true;
	}

	public void InfiniteTransitionReward()
	{
		PlayerController.instance.AddGold(INFINITE_REWARD, false);
		UIController.instance.SetInfiniteReward(INFINITE_REWARD);
	}

	// Moves the run's gold and crystals into the player's data, keeps the top score and saves.
	public void StorePlayerData()
	{
		PlayerController player = PlayerController.instance;
		PlayerDataHelper.instance.Gold += (int)player.gold;
		PlayerDataHelper.instance.Crystals += player.crystals;
		player.gold = 0;
		player.crystals = 0;
		if (Infinite && distance > TopScore)
			PlayerDataHelper.instance.SetVariable("TopScore", (int)distance);
		PlayerData.instance.StorePlayerData();
	}

	public void ExitToMenu()
	{
		gameState = GameState.STATE_MENU;
	}
}

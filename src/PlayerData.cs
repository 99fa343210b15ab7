using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The saved state: its public fields are written to playerdata.json under
/// Application.persistentDataPath. PlayerDataHelper holds the rules that change them.
/// </summary>
public class PlayerData : MonoBehaviour
{
	public static PlayerData instance = null;

	public int gold;
	public int crystals;
	public int currentCharacter;
	public int currentSkin;
	public int currentHat;
	public int currentWeapon;
	public int currentVehicle;
	public List<string> skins = new List<string>();
	public List<Hat> hats = new List<Hat>();
	public List<Weapon> weapons = new List<Weapon>();
	public List<Vehicle> vehicles = new List<Vehicle>();
	public List<int> boosterLevels = new List<int>(); // by the catalog's booster index
	public List<LevelRecord> levels = new List<LevelRecord>();
	public List<CowboyAchievement> achievements = new List<CowboyAchievement>();
	public List<VariableStorage> variables = new List<VariableStorage>();
	public long lastDailyRewardTicks; // 0: long ago, so the daily reward is ready
	public bool tutorialDone;
	public bool randomHat;

	string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerdata.json"); } }

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if (instance != this)
		{
			Destroy(gameObject);
			return;
		}

		if (File.Exists(FilePath))
			JsonUtility.FromJsonOverwrite(File.ReadAllText(FilePath), this);
		else
			NewPlayer(GetComponent<PlayerDataHelper>().Catalog);
	}

	// The default character and skin, hat 0, the start weapon at level 1, the first vehicle, the levels open by default.
	void NewPlayer(Catalog catalog)
	{
		gold = catalog.startGold;
		crystals = catalog.startCrystals;
		currentWeapon = catalog.startWeapon;
		skins.Add(catalog.characters[0].skins[0].name);
		hats.Add(new Hat { name = catalog.hats[0].name });
		weapons.Add(new Weapon { name = catalog.weapons[currentWeapon].name, level = 1 });
		vehicles.Add(new Vehicle { name = catalog.vehicles[0].name, level = 1 });
		foreach (BoosterInfo booster in catalog.boosters)
			boosterLevels.Add(0);
		foreach (LevelInfo level in catalog.levels)
			levels.Add(new LevelRecord(level.levelName) { open = level.unlockedByDefault });
		foreach (CowboyAchievementInfo group in catalog.achievements)
			achievements.Add(new CowboyAchievement(group));
	}

	public void StorePlayerData()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FilePath, JsonUtility.ToJson(this, true));
	}
}

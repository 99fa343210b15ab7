/*
 * Every public member works on the saved state in PlayerData.instance and the catalog parsed from
 * a JSON asset, matching saved items to catalog entries by name. Buying follows one order
 * throughout: a CanBuy check (not owned or below the top level, and affordable), Pay, the unlock
 * or upgrade, then StorePlayerData. Unlock and upgrade calls used on their own, such as UnlockHat,
 * UpgradeWeapon and UpgradeVehicle, don't save, so their callers must. Weapon stats combine the
 * current weapon's level entry with percent bonuses from owned hats, completed achievement tiers
 * and the current vehicle's level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// The catalog and the rules of the player's data: shops, chests, levels, achievements. The state
/// itself is PlayerData (same GameObject); changes are saved with PlayerData.StorePlayerData.
/// </summary>
public class PlayerDataHelper : MonoBehaviour
{
	/// <summary>
	/// MaxLevelOpened and GetHorseShoeLevel build level names from this count, so only levels named
	/// this way are looked at.
	/// </summary>
	const int LEVEL_COUNT = 10; // "Level1".."Level10"; completing the last one raises the horseshoe

	public static PlayerDataHelper instance = null;

	/// <summary>
	/// GetLevelPrefabData searches this object's children, inactive ones included.
	/// </summary>
	public GameObject levels; // the level prefabs' parent

	/// <summary>
	/// Null until the Catalog getter first runs; most members read this field directly rather than
	/// the property.
	/// </summary>
	Catalog catalog;

	// Loaded on first use too: PlayerData may wake first and need it for a new player.
	public Catalog Catalog
	{
		get
		{
			// Parsed once from the TextAsset "Catalog" in a Resources folder; later reads return
			// the cached object.
			if (catalog == null)
				catalog = JsonUtility.FromJson<Catalog>(Resources.Load<TextAsset>("Catalog").text);
			return catalog;
		}
	}

	/// <summary>
	/// Looked up on every use, so members that touch saved state need PlayerData's Awake to have
	/// run first.
	/// </summary>
	PlayerData data { get { return PlayerData.instance; } }

	/// <summary>
	/// A second copy destroys itself and returns before loading the catalog, leaving the first
	/// instance in place.
	/// </summary>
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
		// Forces the load here so later direct reads of the catalog field aren't null.
		catalog = Catalog;
	}

	#region Money
	public int Gold { get { return data.gold; } set { data.gold = value; } }
	public int Crystals { get { return data.crystals; } set { data.crystals = value; } }

	/// <summary>
	/// With a goldPerCrystal of 50, exchanging 3 crystals takes 3 crystals and adds 150 gold; with
	/// too few crystals nothing changes or is saved.
	/// </summary>
	public void ExchangeCrystals(int amount)
	{
		if (Crystals < amount) return;
		Crystals -= amount;
		Gold += amount * catalog.goldPerCrystal;
		data.StorePlayerData();
	}

	// An item with both prices costs the larger one's currency, as UIBoosterItem shows it.
	bool CanAfford(int priceGold, int priceCrystals)
	{
		// A price of 500 gold and 0 crystals checks gold, and 0 gold and 5 crystals checks
		// crystals. Equal prices, both 0 included, take the crystals branch. Pay must use the same
		// rule, or the player would be checked in one currency and charged in the other.
		return priceGold > priceCrystals ? Gold >= priceGold : Crystals >= priceCrystals;
	}

	/// <summary>
	/// No balance check here; callers reach it only after a CanBuy check passes.
	/// </summary>
	void Pay(int priceGold, int priceCrystals)
	{
		if (priceGold > priceCrystals)
			Gold -= priceGold;
		else
			Crystals -= priceCrystals;
	}
	#endregion

	#region Characters
	public int CurrentPlayer { get { return data.currentCharacter; } }
	public int CurrentPlayerSkin { get { return data.currentSkin; } }

	/// <summary>
	/// Ownership is kept by skin name, not by index, so saved skins still match if catalog entries
	/// move.
	/// </summary>
	public bool CharacterBought(int player, int skin)
	{
		return data.skins.Contains(catalog.characters[player].skins[skin].name);
	}

	public bool CanBuyCharacter(int player, int skin)
	{
		return !CharacterBought(player, skin) && CanAfford(GetCharacterPriceGold(player, skin), GetCharacterPriceCrystals(player, skin));
	}

	/// <summary>
	/// Returns silently when already owned or unaffordable, without paying or saving.
	/// </summary>
	public void BuyCharacter(int player, int skin)
	{
		if (!CanBuyCharacter(player, skin)) return;
		Pay(GetCharacterPriceGold(player, skin), GetCharacterPriceCrystals(player, skin));
		data.skins.Add(catalog.characters[player].skins[skin].name);
		data.StorePlayerData();
	}

	/// <summary>
	/// Stores the indices as given and saves.
	/// </summary>
	public void EquipCharacter(int player, int skin)
	{
		data.currentCharacter = player;
		data.currentSkin = skin;
		data.StorePlayerData();
	}

	public int GetCharacterPriceGold(int player, int skin) { return catalog.characters[player].skins[skin].priceGold; }
	public int GetCharacterPriceCrystals(int player, int skin) { return catalog.characters[player].skins[skin].priceCrystals; }
	public GameObject GetPlayerSkinPrefab(int player, int skin) { return catalog.characters[player].skins[skin].prefab; }
	public GameObject GetPlayerShopSkinPrefab(int player, int skin) { return catalog.characters[player].skins[skin].playerShopPrefab; }
	public GameObject GetCurrentPlayerSkinPrefab() { return GetPlayerSkinPrefab(CurrentPlayer, CurrentPlayerSkin); }
	#endregion

	#region Hats
	public int GetCurrentHatId { get { return data.currentHat; } }
	public bool IsRandomHat { get { return data.randomHat; } set { data.randomHat = value; } }

	public bool HatBought(int id)
	{
		return data.hats.Exists(h => h.name == catalog.hats[id].name);
	}

	public bool CanBuyHat(int id)
	{
		return !HatBought(id) && CanAfford(catalog.hats[id].priceGold, catalog.hats[id].priceCrystals);
	}

	public void BuyHat(int id)
	{
		if (!CanBuyHat(id)) return;
		Pay(catalog.hats[id].priceGold, catalog.hats[id].priceCrystals);
		// UnlockHat skips a name that is already owned, so passing an owned hat adds nothing.
		UnlockHat(new Hat { name = catalog.hats[id].name });
		data.StorePlayerData();
	}

	/// <summary>
	/// Doesn't save; BuyHat saves after calling it.
	/// </summary>
	public void UnlockHat(Hat hat)
	{
		if (!data.hats.Exists(h => h.name == hat.name))
			data.hats.Add(hat);
	}

	public void EquipHat(int id)
	{
		data.currentHat = id;
		data.StorePlayerData();
	}

	public string GetHatName(int id) { return catalog.hats[id].name; }
	public int GetHatPriceCrystals(int id) { return catalog.hats[id].priceCrystals; }
	public GameObject GetHatPrefab(int id) { return catalog.hats[id].prefab; }
	/// <summary>
	/// The name must match a catalog hat: List.Find returns null otherwise, and reading the sprite
	/// then throws.
	/// </summary>
	public Sprite GetHatSprite(string name) { return catalog.hats.Find(h => h.name == name).hatChestSprite; }

	// A hat not owned yet if there is one, else any real hat (hat 0 is "no hat").
	public Hat GetRandomHat()
	{
		// With real hats 1, 2 and 3 and only hat 2 owned, the pick is between 1 and 3; once all
		// three are owned, any of them.
		List<int> ids = HatIds(false);
		if (ids.Count == 0)
			ids = HatIds(true);
		return new Hat { name = catalog.hats[ids[Random.Range(0, ids.Count)]].name };
	}

	/// <summary>
	/// When the random-hat setting is on, returns a random owned real hat each call; with none
	/// owned, or the setting off, returns id unchanged.
	/// </summary>
	public int CheckIfHatRandom(int id)
	{
		if (!IsRandomHat) return id;
		List<int> owned = HatIds(true);
		return owned.Count > 0 ? owned[Random.Range(0, owned.Count)] : id;
	}

	// The real hats (id 1 on) owned or not.
	List<int> HatIds(bool owned)
	{
		List<int> ids = new List<int>();
		// Starting at 1 leaves hat 0 out of both lists and so out of the hat bonus counts.
		for (int i = 1; i < catalog.hats.Count; i++)
			if (HatBought(i) == owned)
				ids.Add(i);
		return ids;
	}

	// Every real hat owned gives the catalog's hatBonus, so the tab's (1) is the bonus after buying one more.
	public int GetHatDamageBonus(int more) { return (HatIds(true).Count + more) * catalog.hatBonus.damageBonus; }
	/// <summary>
	/// With 3 real hats owned and an ammoBonus of 2, GetHatAmmoBonus(0) gives 6 and
	/// GetHatAmmoBonus(1) gives 8.
	/// </summary>
	public int GetHatAmmoBonus(int more) { return (HatIds(true).Count + more) * catalog.hatBonus.ammoBonus; }
	public int GetHatReloadBonus(int more) { return (HatIds(true).Count + more) * catalog.hatBonus.reloadBonus; }
	public int GetHatShootingBonus(int more) { return (HatIds(true).Count + more) * catalog.hatBonus.shootBonus; }
	#endregion

	#region Weapons
	public int GetCurrentWeaponId { get { return data.currentWeapon; } }
	/// <summary>
	/// Null when the current weapon's name isn't among the saved weapons.
	/// </summary>
	public Weapon GetCurrentWeapon { get { return WeaponSave(GetCurrentWeaponId); } }
	public WeaponType GetCurrentWeaponType { get { return catalog.weapons[GetCurrentWeaponId].type; } }

	Weapon WeaponSave(int id)
	{
		return data.weapons.Find(w => w.name == catalog.weapons[id].name);
	}

	public int GetWeaponLevel(int id)
	{
		Weapon weapon = WeaponSave(id);
		// A weapon that isn't owned reads as level 0.
		return weapon == null ? 0 : weapon.level;
	}

	public string GetWeaponName(int id) { return catalog.weapons[id].name; }
	public int GetWeaponId(string name) { return catalog.weapons.FindIndex(w => w.name == name); }
	public GameObject GetWeaponPrefab(int id) { return catalog.weapons[id].prefab; }

	// The next level's prices (0 at the top level).
	public int GetWeaponPriceGold(int id)
	{
		int level = GetWeaponLevel(id);
		// Saved levels count from 1, so levels[level] is the next level's entry. With 3 entries,
		// level 2 is priced from levels[2] and level 3 costs 0. An unowned weapon is priced from
		// levels[0].
		return level < catalog.weapons[id].levels.Count ? catalog.weapons[id].levels[level].priceGold : 0;
	}

	public int GetWeaponPriceCrystals(int id)
	{
		int level = GetWeaponLevel(id);
		return level < catalog.weapons[id].levels.Count ? catalog.weapons[id].levels[level].priceCrystals : 0;
	}

	public bool CanBuyWeapon(int id)
	{
		// Fails at the top level even when the price of 0 would be affordable.
		return GetWeaponLevel(id) < catalog.weapons[id].levels.Count && CanAfford(GetWeaponPriceGold(id), GetWeaponPriceCrystals(id));
	}

	public void BuyWeapon(int id)
	{
		if (!CanBuyWeapon(id)) return;
		Pay(GetWeaponPriceGold(id), GetWeaponPriceCrystals(id));
		UpgradeWeapon(id);
		data.StorePlayerData();
	}

	/// <summary>
	/// A weapon not owned is added at level 0 and raised to 1 here; the caller saves.
	/// </summary>
	public void UpgradeWeapon(int id)
	{
		Weapon weapon = WeaponSave(id);
		if (weapon == null)
		{
			weapon = new Weapon { name = catalog.weapons[id].name };
			data.weapons.Add(weapon);
		}
		weapon.level++;
	}

	public void EquipWeapon(int id)
	{
		data.currentWeapon = id;
		data.StorePlayerData();
	}

	public Weapon GetRandomWeaponUpdate()
	{
		// Picks only among owned weapons still below their top level; null when every one is at
		// the top.
		List<Weapon> below = data.weapons.FindAll(w => w.level < catalog.weapons[GetWeaponId(w.name)].levels.Count);
		return below.Count > 0 ? below[Random.Range(0, below.Count)] : null;
	}

	/// <summary>
	/// With a damage of 40 and a total damage bonus of 25, this gives 40 × 125 / 100 = 50.
	/// </summary>
	public int GetWeaponTotalDamage(int level) { return Mathf.RoundToInt(WeaponLevel(level).damage * (100 + TotalBonus().damageBonus) / 100f); }
	public int GetWeaponTotalAmmo(int level) { return Mathf.RoundToInt(WeaponLevel(level).ammo * (100 + TotalBonus().ammoBonus) / 100f); }
	// Reload and shooting speeds are times: a bonus shortens them.
	public float GetWeaponTotalReload(int level) { return WeaponLevel(level).reloadSpeed * 100f / (100 + TotalBonus().reloadBonus); }
	/// <summary>
	/// With a shooting speed of 0.5 and a shootBonus of 25, this gives 0.5 × 100 / 125 = 0.4.
	/// </summary>
	public float GetWeaponTotalSpeed(int level) { return WeaponLevel(level).shootingSpeed * 100f / (100 + TotalBonus().shootBonus); }

	/// <summary>
	/// level counts from 1 and always reads the current weapon's catalog entry, whatever weapon the
	/// caller has in mind.
	/// </summary>
	WeaponLevelInfo WeaponLevel(int level) { return catalog.weapons[GetCurrentWeaponId].levels[level - 1]; }

	// The owned hats', completed achievement tiers' and current vehicle level's percent bonuses.
	StatBonus TotalBonus()
	{
		// Starts from the hat sums for the hats owned now, then adds each completed tier's catalog
		// bonuses.
		StatBonus total = new StatBonus { damageBonus = GetHatDamageBonus(0), ammoBonus = GetHatAmmoBonus(0), reloadBonus = GetHatReloadBonus(0), shootBonus = GetHatShootingBonus(0) };
		foreach (CowboyAchievement group in data.achievements)
			foreach (SingleAchievement tier in group.achievGroup)
				if (tier.completed)
				{
					SingleAchievementInfo info = GetAchievementDataById(tier.achievementId);
					total.damageBonus += info.damageBonus;
					total.ammoBonus += info.ammoBonus;
					total.reloadBonus += info.reloadBonus;
					total.shootBonus += info.shootBonus;
				}
		// Saved vehicle levels count from 1, so levels[level - 1] is the current level's entry;
		// the current vehicle must be among the saved ones.
		VehicleLevelInfo vehicle = catalog.vehicles[GetCurrentVehicleId].levels[VehicleSave(GetCurrentVehicleId).level - 1];
		total.damageBonus += vehicle.damageBonus;
		total.ammoBonus += vehicle.ammoBonus;
		total.reloadBonus += vehicle.reloadBonus;
		total.shootBonus += vehicle.shotSpeedBonus;
		return total;
	}
	#endregion

	#region Vehicles
	public int GetCurrentVehicleId { get { return data.currentVehicle; } }

	Vehicle VehicleSave(int id)
	{
		return data.vehicles.Find(v => v.name == catalog.vehicles[id].name);
	}

	public GameObject GetMountPrefab(int id) { return catalog.vehicles[id].prefab; }
	public int GetMountId(string name) { return catalog.vehicles.FindIndex(v => v.name == name); }
	// levels[i] is vehicle level i + 1; the run asks with 0.
	public float GetVehicleRespawn(int id, int level) { return catalog.vehicles[id].levels[level].spawnTime; }
	/// <summary>
	/// Requires the vehicle to be owned, and doesn't save.
	/// </summary>
	public void UpgradeVehicle(int id) { VehicleSave(id).level++; }

	public Vehicle GetRandomVehicleUpdate()
	{
		// Like GetRandomWeaponUpdate: owned vehicles below their top level, or null.
		List<Vehicle> below = data.vehicles.FindAll(v => v.level < catalog.vehicles[GetMountId(v.name)].levels.Count);
		return below.Count > 0 ? below[Random.Range(0, below.Count)] : null;
	}
	#endregion

	#region Boosters
	/// <summary>
	/// The saved boosterLevels list is indexed by this same catalog position, filled in catalog
	/// order for a new player.
	/// </summary>
	int BoosterIndex(BonusItemType type) { return catalog.boosters.FindIndex(b => b.type == type); }

	/// <summary>
	/// The saved level counts from 0 and indexes the catalog's levels list directly.
	/// </summary>
	public int GetBoosterLevel(BonusItemType type) { return data.boosterLevels[BoosterIndex(type)]; }

	// The next level's entry, or null at the top level.
	BonusLevelInfo NextBoosterLevel(BonusItemType type)
	{
		List<BonusLevelInfo> levels = catalog.boosters[BoosterIndex(type)].levels;
		// With 5 level entries and a saved level of 4, next is 5, which is out of range, so the
		// result is null and the price reads 0.
		int next = GetBoosterLevel(type) + 1;
		return next < levels.Count ? levels[next] : null;
	}

	public int GetBoosterPriceGold(BonusItemType type) { BonusLevelInfo next = NextBoosterLevel(type); return next == null ? 0 : next.priceGold; }
	public int GetBoosterPriceCrystals(BonusItemType type) { BonusLevelInfo next = NextBoosterLevel(type); return next == null ? 0 : next.priceCrystals; }

	public bool CanBuyBooster(BonusItemType type)
	{
		return NextBoosterLevel(type) != null && CanAfford(GetBoosterPriceGold(type), GetBoosterPriceCrystals(type));
	}

	public void BuyBooster(BonusItemType type)
	{
		if (!CanBuyBooster(type)) return;
		Pay(GetBoosterPriceGold(type), GetBoosterPriceCrystals(type));
		data.boosterLevels[BoosterIndex(type)]++;
		data.StorePlayerData();
	}

	public float GetBonusDuration(BonusItemType type)
	{
		// Reads the current level's entry, levels[0] for a booster never bought.
		return catalog.boosters[BoosterIndex(type)].levels[GetBoosterLevel(type)].duration;
	}
	#endregion

	#region Horseshoe
	// One level for each difficulty, in turn, at which the last level is completed.
	public int GetHorseShoeLevel()
	{
		// Level10 completed at difficulties 1 and 2 gives 2. Completed only at 2 gives 0, since
		// the loop stops at the first difficulty not completed.
		int level = 0;
		while (level < 3 && IsLevelCompleted("Level" + LEVEL_COUNT, level + 1))
			level++;
		return level;
	}

	public float HorseShoeTime
	{
		get
		{
			int level = GetHorseShoeLevel();
			// Level n reads cooldown n - 1; at level 0 there is no cooldown.
			return level == 0 ? 0 : catalog.horseShoeCooldowns[level - 1];
		}
	}
	#endregion

	#region Levels
	// The level's record, made when first asked for.
	LevelRecord LevelSave(string levelName)
	{
		// Even read-only callers such as IsLevelCompleted add a missing record, and that record is
		// saved only with the next StorePlayerData.
		LevelRecord record = data.levels.Find(l => l.levelName == levelName);
		if (record == null)
		{
			record = new LevelRecord(levelName);
			data.levels.Add(record);
		}
		return record;
	}

	// difficulty 0: the level is open; 1..3: completed at that difficulty.
	public bool IsLevelCompleted(string levelName, int difficulty)
	{
		LevelRecord record = LevelSave(levelName);
		// completed and bossDefeated are indexed by difficulty - 1.
		return difficulty == 0 ? record.open : record.completed[difficulty - 1];
	}

	public bool IsBossDefeated(string levelName, int difficulty) { return LevelSave(levelName).bossDefeated[difficulty - 1]; }

	public void SetBossDefeated(string levelName, int difficulty)
	{
		LevelSave(levelName).bossDefeated[difficulty - 1] = true;
		data.StorePlayerData();
	}

	public void OpenLevel(string levelName)
	{
		LevelSave(levelName).open = true;
		data.StorePlayerData();
	}

	public int MaxLevelOpened()
	{
		// Returns 1 when no level above Level1 is open, whether or not Level1 itself is open.
		int number = LEVEL_COUNT;
		while (number > 1 && !IsLevelCompleted("Level" + number, 0))
			number--;
		return number;
	}

	public LevelData GetLevelPrefabData(string levelName)
	{
		// Null when no child LevelData has the name.
		return Array.Find(levels.GetComponentsInChildren<LevelData>(true), l => l.levelName == levelName);
	}

	// difficultyIndex = difficulty - 1.
	public LevelMissions GetAvailableLevelMissions(string levelName, int difficultyIndex)
	{
		// The catalog level must exist: Find returns null for an unknown name, and indexing it
		// then throws.
		return catalog.levels.Find(l => l.levelName == levelName).availableMissions[difficultyIndex];
	}

	public LevelMissions GetCompletedLevelMissions(string levelName, int difficultyIndex)
	{
		return LevelSave(levelName).missionsDone[difficultyIndex];
	}

	public int GetLevelMissionGoldReward(string levelName, LevelDifficulty difficulty)
	{
		// The catalog's mission gold scaled by the level's cash multiplier for that difficulty,
		// rounded.
		return Mathf.RoundToInt(catalog.missionGold * GetLevelPrefabData(levelName).GetLevelCashMultiplier(difficulty));
	}

	public int MissionCrystalsReward { get { return catalog.missionCrystals; } }

	// Records the level completed at difficulty (1..3); each available mission met for the first time pays its reward.
	public void CompleteLevel(string levelName, int difficulty, LevelMissions missionsMet)
	{
		// Suppose killHalf and pistol are available, the run met killHalf, pistol and shotgun, and
		// killHalf was done before. Then only pistol is new, so newlyDone is 1. Shotgun is met but
		// not available, so it is neither counted nor marked done.
		LevelRecord record = LevelSave(levelName);
		record.completed[difficulty - 1] = true;
		LevelMissions available = GetAvailableLevelMissions(levelName, difficulty - 1);
		LevelMissions done = record.missionsDone[difficulty - 1];
		int newlyDone = 0;
		done.killHalf = Mission(done.killHalf, available.killHalf && missionsMet.killHalf, ref newlyDone);
		done.machinegun = Mission(done.machinegun, available.machinegun && missionsMet.machinegun, ref newlyDone);
		done.shotgun = Mission(done.shotgun, available.shotgun && missionsMet.shotgun, ref newlyDone);
		done.pistol = Mission(done.pistol, available.pistol && missionsMet.pistol, ref newlyDone);
		done.rocket = Mission(done.rocket, available.rocket && missionsMet.rocket, ref newlyDone);
		done.noKills = Mission(done.noKills, available.noKills && missionsMet.noKills, ref newlyDone);
		done.cashCollect = Mission(done.cashCollect, available.cashCollect && missionsMet.cashCollect, ref newlyDone);
		if (newlyDone > 0)
		{
			// The int difficulty is cast to LevelDifficulty as it stands.
			Gold += newlyDone * GetLevelMissionGoldReward(levelName, (LevelDifficulty)difficulty);
			Crystals += newlyDone * MissionCrystalsReward;
		}
		data.StorePlayerData();
	}

	/// <summary>
	/// A mission once done stays done; only a false-to-true change counts toward the reward.
	/// </summary>
	static bool Mission(bool done, bool met, ref int newlyDone)
	{
		if (met && !done)
			newlyDone++;
		return done || met;
	}
	#endregion

	#region Achievements
	public List<CowboyAchievementInfo> GetAchievementsDataInfo { get { return catalog.achievements; } }

	public CowboyAchievementInfo GetAchievementGroupDataByID(int groupId) { return catalog.achievements.Find(g => g.groupID == groupId); }
	public CowboyAchievement GetAchievementGroupSaveByID(int groupId) { return data.achievements.Find(g => g.groupID == groupId); }

	/// <summary>
	/// Searches every group in order and returns the first tier with the id, or null when no group
	/// has it.
	/// </summary>
	public SingleAchievementInfo GetAchievementDataById(int achievementId)
	{
		foreach (CowboyAchievementInfo group in catalog.achievements)
		{
			SingleAchievementInfo tier = group.achievGroup.Find(a => a.achievementId == achievementId);
			if (tier != null)
				return tier;
		}
		return null;
	}

	public void GroupAchievIncrement(int groupId, int amount)
	{
		// The group must have a saved entry, or the lookup returns null and reading it throws.
		GroupAchievSet(groupId, GetAchievementGroupSaveByID(groupId).currentAmount + amount);
	}

	// Sets the group's amount and completes each tier whose required amount it reaches.
	public void GroupAchievSet(int groupId, int amount)
	{
		// Doesn't save, and lowering the amount never clears a completed tier.
		CowboyAchievement group = GetAchievementGroupSaveByID(groupId);
		group.currentAmount = amount;
		foreach (SingleAchievement tier in group.achievGroup)
			if (!tier.completed && amount >= GetAchievementDataById(tier.achievementId).requiredAmount)
				tier.SetCompleted();
	}

	/// <summary>
	/// Reports each tier completed but not yet reported, skipping those already reported.
	/// </summary>
	public void CheckAchievementsReported()
	{
		foreach (CowboyAchievement group in data.achievements)
			foreach (SingleAchievement tier in group.achievGroup)
				if (tier.completed && !tier.reported)
					tier.ReportAchievementCompleted();
	}
	#endregion

	#region Other saved state
	/// <summary>
	/// A missing variable reads as 0 and isn't added.
	/// </summary>
	public int GetVariable(string variableId)
	{
		VariableStorage variable = data.variables.Find(v => v.variableId == variableId);
		return variable == null ? 0 : variable.value;
	}

	public void SetVariable(string variableId, int value)
	{
		VariableStorage variable = data.variables.Find(v => v.variableId == variableId);
		if (variable == null)
			data.variables.Add(new VariableStorage { variableId = variableId, value = value });
		else
			variable.value = value;
		data.StorePlayerData();
	}

	public DateTime LastDailyRewardDate
	{
		// Saved ticks of 0 give DateTime.MinValue.
		get { return new DateTime(data.lastDailyRewardTicks); }
		set
		{
			data.lastDailyRewardTicks = value.Ticks;
			data.StorePlayerData();
		}
	}

	/// <summary>
	/// Unlike LastDailyRewardDate, setting this doesn't save.
	/// </summary>
	public bool TutorialDone { get { return data.tutorialDone; } set { data.tutorialDone = value; } }

	public string GetRandomTip() { return catalog.tips[Random.Range(0, catalog.tips.Count)]; }
	#endregion
}

using System.Collections.Generic;

// The game's catalog, loaded from Resources/Catalog.json (prefabs and sprites are resource paths there).
[System.Serializable]
public class Catalog
{
	public List<CharacterInfo> characters;
	public List<HatInfo> hats;
	public StatBonus hatBonus; // given by each hat owned
	public List<WeaponInfo> weapons;
	public List<VehicleInfo> vehicles;
	public List<BoosterInfo> boosters;
	public List<LevelInfo> levels;
	public List<CowboyAchievementInfo> achievements;

	public int missionGold;
	public int missionCrystals;
	public int goldPerCrystal;
	public List<float> horseShoeCooldowns; // at horseshoe level 1..3

	public int startGold;
	public int startCrystals;
	public int startWeapon;
	public List<string> tips;
}

[System.Serializable]
public class CharacterInfo
{
	public string name;
	public List<SkinInfo> skins;
}

// levels[i] is weapon level i + 1.
[System.Serializable]
public class WeaponInfo : ItemInfo
{
	public WeaponType type;
	public List<WeaponLevelInfo> levels;
}

// levels[i] is booster level i; level 0 is the free base.
[System.Serializable]
public class BoosterInfo
{
	public BonusItemType type;
	public List<BonusLevelInfo> levels;
}

// Percent bonuses on the weapon's stats.
[System.Serializable]
public class StatBonus
{
	public int damageBonus;
	public int ammoBonus;
	public int reloadBonus;
	public int shootBonus;
}

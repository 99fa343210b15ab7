// The player data's enums (the catalog and the save store them as ints).

public enum BonusItemType { SpeedUp, DoubleCoins, Magnet, FastReload, Crystal, DoubleDamage, WeaponLvlBoost, HorseShoe }

public enum WeaponType { WEAPON_PISTOL, WEAPON_SHOTGUN, WEAPON_MACHINEGUN, WEAPON_EXPLOSIVE }

// Counts from 1: callers index their arrays with (int)difficulty - 1.
public enum LevelDifficulty { NORMAL = 1, HARD, VETERAN }

public enum BoxDrops { GOLD_DROP, CRYSTAL_DROP, HAT_DROP, GUN_UPDATE_DROP, HORSE_UPDATE_DROP }

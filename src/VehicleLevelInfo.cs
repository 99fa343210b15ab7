/*
 * Serializable per-level vehicle data: gold and crystal prices, spawn time and stat bonuses.
 */
using UnityEngine;

[System.Serializable]
public class VehicleLevelInfo
{
    public int priceGold;
    public int priceCrystals;
    public float spawnTime;
    public int ammoBonus;
    public int reloadBonus;
    public int damageBonus;
    public int shotSpeedBonus;
}

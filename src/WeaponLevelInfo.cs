/*
 * Serializable per-level weapon data: gold and crystal prices, damage, ammo, reload and shooting
 * speed.
 */
using UnityEngine;


[System.Serializable]
public class WeaponLevelInfo
{
    public int priceGold;
    public int priceCrystals;
    public int damage;
    public float ammo;
    public float reloadSpeed;
    public float shootingSpeed;
}

/*
 * Serializable data holding gold and crystal prices and a float duration.
 */
using UnityEngine;


[System.Serializable]
public class BonusLevelInfo
{

    public int priceGold;
    public int priceCrystals;
    public float duration;

}

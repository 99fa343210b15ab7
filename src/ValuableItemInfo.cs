using UnityEngine;


//information about an item bought with gold or crystals 
public class ValuableItemInfo : ItemInfo
{
    /// <summary>
    /// Prices in gold and crystals for items bought with either currency.
    /// </summary>
    public int priceGold;
    public int priceCrystals;
}

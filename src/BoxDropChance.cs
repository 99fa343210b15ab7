using System.Collections.Generic;
using UnityEngine;

// What a chest can drop: items by chance (percent, summed in order) and the gold amounts a gold drop picks from.
[System.Serializable]
public class BoxDropChance
{
	public List<BoxDropItem> droppedItems = new List<BoxDropItem>();
	public List<GoldDropAmount> goldDropAmounts = new List<GoldDropAmount>();
}

[System.Serializable]
public class BoxDropItem
{
	public BoxDrops item;
	public float dropChance;
}

[System.Serializable]
public class GoldDropAmount
{
	public int goldAmount;
	public float dropChance;
	public Sprite rewardSprite;
}

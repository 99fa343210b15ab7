using UnityEngine;


//information about a hat 
[System.Serializable]
public class HatInfo : ValuableItemInfo
{
	/// <summary>
	/// Sprite used to show this hat in a chest.
	/// </summary>
	public Sprite hatChestSprite;
}

using UnityEngine;

//information about a skin 
[System.Serializable]
public class SkinInfo : ValuableItemInfo
{

	/// <summary>
	/// Model shown for this skin in the shop.
	/// </summary>
	public GameObject playerShopPrefab;
}

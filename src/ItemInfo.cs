using UnityEngine;

//information shared by every catalog item
[System.Serializable]
public class ItemInfo
{
	public string name;
	public GameObject prefab;
}

/*
 * Creates one level entry for each non-infinite LevelData under levelList and passes it the level
 * name. It picks the unlocked and locked artwork from whether the source object's name contains
 * "Sand", "Canyon" or "Cave".
 */
using UnityEngine;

public class UIFillLevelsList : MonoBehaviour
{
	public GameObject levelPrefab;

	public Sprite activeSand;
	public Sprite inactiveSand;

	public Sprite activeCanyon;
	public Sprite inactiveCanyon;

	public Sprite activeCave;
	public Sprite inactiveCave;

	public GameObject levelList;

	void Start()
	{
		for(int i=0; i<levelList.transform.childCount; i++)
		{
			LevelData levelData = levelList.transform.GetChild(i).GetComponent<LevelData>();

			if(levelData.infinite)
				continue;

			GameObject newGO = GameObject.Instantiate(levelPrefab);
			newGO.transform.SetParent(transform);
			UILevelDifficultySelection lds = newGO.transform.GetComponent<UILevelDifficultySelection>();
			lds.levelName = levelData.levelName;
			newGO.name = levelData.levelName;

			// Artwork is chosen from the GameObject's name, not from levelData.levelName. A name
			// matching none of the three keeps the prefab's own sprites.
			string levelName = levelList.transform.GetChild(i).name;
			if(levelName.Contains("Sand"))
			{
				lds.unlockedSprite = activeSand;
				lds.lockedSprite = inactiveSand;
			}
			else if(levelName.Contains("Canyon"))
			{
				lds.unlockedSprite = activeCanyon;
				lds.lockedSprite = inactiveCanyon;
			}
			else if(levelName.Contains("Cave"))
			{
				lds.unlockedSprite = activeCave;
				lds.lockedSprite = inactiveCave;
			}

			// Toggling the object runs its disable and enable callbacks again, now with levelName
			// and the sprites assigned.
			newGO.SetActive(false);
			newGO.SetActive(true);
		}
	}
}

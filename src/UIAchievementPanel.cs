/*
 * Builds the achievement list once at Start. It creates one UIAchievementItem under
 * achievementRoot for each achievement group, tagged with that group's ID.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIAchievementPanel : MonoBehaviour
{
	public GameObject achievementRoot;
	public GameObject achievementPrefab;

	void Start()
	{
		List<CowboyAchievementInfo> achievements = PlayerDataHelper.instance.GetAchievementsDataInfo;

		for(int i=0; i<achievements.Count; i++)
		{
			GameObject newGO = GameObject.Instantiate(achievementPrefab);
			// The ID is set before SetActive(true). If the prefab is stored inactive, the item's
			// OnEnable, which reads the ID to fill itself in, runs only after the assignment.
			newGO.transform.GetComponent<UIAchievementItem>().achievementGroupId = achievements[i].groupID;
			newGO.transform.SetParent(achievementRoot.transform);
			newGO.SetActive(true);
		}
	}
}

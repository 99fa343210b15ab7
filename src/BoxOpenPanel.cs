/*
 * Opens a chest each time the panel is enabled: it resets to the closed sprite, asks BoxController
 * for the reward and shows its name and sprite. A second call to GetReward returns to the first
 * menu panel instead.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controller of the panel which opens the chest
/// </summary>
public class BoxOpenPanel : MonoBehaviour
{
	public Text rewardNameText;
	public Image boxImage;
	public Image rewardImage;
	public Sprite closedChest;
	public Sprite openedChest;
	
	bool opened;
	
	GameObject tempRewardObject;
	
	void Awake()
	{
	}

	void OnEnable()
	{
		opened = false;
		
		rewardNameText.text = string.Empty;
		boxImage.sprite = closedChest;
		
		GetReward();
 	}

	void OnDisable()
	{
		if (tempRewardObject)
		{
			Destroy(tempRewardObject);
		}
	}

	public void GetReward()
	{
		if (!opened)
		{
			string rewardName;

			Sprite rewardSprite;
		
			BoxController.instance.OpenChest(out tempRewardObject, out rewardName, out rewardSprite);

			rewardImage.sprite = rewardSprite;
		
			rewardNameText.text = rewardName;
		
			if (tempRewardObject)
			{
				// The field is replaced with the spawned copy, so OnDisable destroys that copy
				// rather than the prefab.
				tempRewardObject = Instantiate(tempRewardObject, new Vector3(0, 1, -9), Quaternion.identity);
			}
			
			opened = true;
			
			boxImage.sprite = openedChest;
			
			UIMenuController.instance.PlayChestReward();
		}
		else
		{
			// The chest is already open, so this call closes the reward view by switching to the
			// first menu panel.
			UIMenuController.instance.SelectPanel(UIMenuController.instance.panels[0]);
		}
	}
}

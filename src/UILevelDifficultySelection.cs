using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An entry of the menu's level list: open or locked, with a button per difficulty.
/// </summary>
public class UILevelDifficultySelection : MonoBehaviour
{
	public string levelName;
	public Sprite unlockedSprite;
	public Sprite lockedSprite;

	void OnEnable()
	{
		bool open = PlayerDataHelper.instance.IsLevelCompleted(levelName, 0);
		GetComponent<Image>().sprite = open ? unlockedSprite : lockedSprite;

		// One difficulty above the highest completed is open; a locked level opens none.
		int highestOpen = 0;
		if (open)
		{
			highestOpen = 1;
			while (highestOpen <= 3 && PlayerDataHelper.instance.IsLevelCompleted(levelName, highestOpen))
				highestOpen++;
		}

		foreach (UIDifficultyButton button in GetComponentsInChildren<UIDifficultyButton>())
			button.SetButton(highestOpen);
	}

	public void SelectDifficulty(UIDifficultyButton button)
	{
		button.SelectButton();

		GlobalGameController.instance.currentLevel = levelName;
		GlobalGameController.instance.currentLevelDifficulty = (int)button.levelDifficulty;

		UIMenuController.instance.SelectPanel(UIMenuController.instance.panels[(int)PanelEnum.LevelStartPanel]);
	}
}

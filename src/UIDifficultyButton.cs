/*
 * Difficulty buttons for a level, sharing one static list, so selecting one reverts all the
 * others. SetButton compares the button's difficulty with the given unlocked difficulty to pick
 * its state: enabled with a star, enabled without one, or locked. Deselection restores the sprite
 * chosen by the last SetButton.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIDifficultyButton : MonoBehaviour
{
	/// <summary>
	/// Filled in Awake and cleared entirely when any one button is destroyed.
	/// </summary>
	private static System.Collections.Generic.List<UIDifficultyButton> difficultyButtons = new System.Collections.Generic.List<UIDifficultyButton>();

	public LevelDifficulty levelDifficulty;
	public Text buttonText;
	public Image starImage;

	public Sprite enabledSprite;
	public Sprite disabledSprite;
	public Sprite selectedSprite;

	public Color selectedTextColor = Color.white;
	public Color deselectedTextColor = Color.black;

	public Button button;
	public Image buttonImage;
	public Shadow shadow;

	private Sprite defaultSprite;

	void Awake()
	{
		difficultyButtons.Add(this);

		// These lookups replace whatever the public fields held in the inspector.
		button = GetComponent<Button>();
		buttonImage = GetComponent<Image>();
		shadow = buttonText.GetComponent<Shadow>();
	}

	void OnDestroy()
	{
		difficultyButtons.Clear();
	}

	/// <summary>
	/// Passing 1, for example, gives a difficulty-0 button a star, leaves a difficulty-1 button
	/// enabled without a star, and locks a difficulty-2 button.
	/// </summary>
	public void SetButton(int difficulty)
	{
		if((int)levelDifficulty < difficulty) // Unlocked, but someone is on higher
		{
			button.interactable = true;
			SetButtonSprite(enabledSprite);
			// Remembered so DeselectButton can restore the correct look; SetButton must run before
			// any deselection.
			defaultSprite = enabledSprite;
			starImage.enabled = true;
			buttonText.color = deselectedTextColor;
		}
		else if((int)levelDifficulty == difficulty) //Unlocked, but its mine.
		{
			button.interactable = true;
			SetButtonSprite(enabledSprite);
			defaultSprite = enabledSprite;
			starImage.enabled = false;
			buttonText.color = deselectedTextColor;
		}
		else //Locked
		{
			button.interactable = false;
			SetButtonSprite(disabledSprite);
			defaultSprite = disabledSprite;
			starImage.enabled = false;
			buttonText.color = deselectedTextColor;

		}
	}

	public void SelectButton()
	{
		SetButtonSprite(selectedSprite);
		buttonText.color = selectedTextColor;

		for(int i=0; i<difficultyButtons.Count; i++)
		{
			if(difficultyButtons[i] != this)
			{
				difficultyButtons[i].DeselectButton();
			}
		}
	}

	public void DeselectButton()
	{
		SetButtonSprite(defaultSprite);
		buttonText.color = deselectedTextColor;
	}

	private void SetButtonSprite(Sprite newSprite)
	{
		if(buttonImage.sprite != newSprite)
			buttonImage.sprite = newSprite;
	}
}

/*
 * Makes this button clickable only when PlayerDataHelper reports levelName completed for argument
 * 0, checking again each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{
	public string levelName;

	void OnEnable ()
	{
		CheckIfCompleted();
	}

	void CheckIfCompleted()
	{
		if(PlayerDataHelper.instance.IsLevelCompleted(levelName, 0))
		{
			GetComponent<Button>().interactable = true;
		}
		else
		{
			GetComponent<Button>().interactable = false;
		}
	}
}

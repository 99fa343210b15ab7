/*
 * Arms a one-shot shop tutorial. After ActivateTutorial, the next enable selects weapon 0 and
 * shows the tutorial panel, but only if that weapon is affordable and still at level 0 or below.
 */
using UnityEngine;

public class TutorialShop : MonoBehaviour
{
	public GameObject shopTutorialPanel;

	private bool tutorialActive;

	void OnEnable()
	{
		if(tutorialActive)
		{
			// Cleared before the check, so the tutorial is offered on one enable at most per
			// activation, even when the condition fails.
			tutorialActive = false;

			if(PlayerDataHelper.instance.CanBuyWeapon(0) && PlayerDataHelper.instance.GetWeaponLevel(0) <= 0)
			{
				GetComponent<UIWeaponsTab>().SelectWeapon(0);
				shopTutorialPanel.SetActive(true);
			}
		}
	}

	public void ActivateTutorial()
	{
		tutorialActive = true;
	}
}

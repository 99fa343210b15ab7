/*
 * Shows a notification only when every listed condition holds, checked each time this object is
 * enabled. Each player variable must equal its stored value, and each PlayerPrefs key must equal
 * its value, with a missing key first created as 0. If all pass and the shared panel is not
 * already showing, this component is handed to the panel's UINotification. The public helpers set
 * a PlayerPrefs key to 1, set a player variable to 2, or add gold and store player data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class NotificationPopup : MonoBehaviour
{
	public GameObject notificationPanel;

	public Sprite notificationImage;
	public string notificationText;

	public VariableStorage[] popupVariablesConditions;
	public VariableStorage[] popupParamsConditions;

	public UnityEvent notificationEvent;

	public void SetParamActivated(string paramName)
	{
		PlayerPrefs.SetInt(paramName, 1);
		PlayerPrefs.Save();
	}

	public void SetVariableActivated2(string paramName)
	{
		PlayerDataHelper.instance.SetVariable(paramName, 2);
	}

	public void AddCash(int cash)
	{
		PlayerDataHelper.instance.Gold += cash;
		PlayerData.instance.StorePlayerData();
	}

	void OnEnable()
	{
		// Only one notification at a time: if the panel is already up, this one is skipped on this
		// enable.
		if(notificationPanel.activeInHierarchy)
			return;

		// With empty condition arrays no check fails, so the notification is shown whenever the
		// panel is free.
		for(int i=0; i<popupVariablesConditions.Length; i++)
		{
			if(PlayerDataHelper.instance.GetVariable(popupVariablesConditions[i].variableId) != popupVariablesConditions[i].value)
			{
				return;
			}
		}

		for(int i=0; i<popupParamsConditions.Length; i++)
		{
			if(!PlayerPrefs.HasKey(popupParamsConditions[i].variableId))
			{
				// Saving 0 for an absent key makes a condition with value 0 pass the first time it
				// is checked.
				PlayerPrefs.SetInt(popupParamsConditions[i].variableId, 0);
				PlayerPrefs.Save();
			}

			if(PlayerPrefs.GetInt(popupParamsConditions[i].variableId) != popupParamsConditions[i].value)
				return;
		}

		UINotification notificationCanvas = notificationPanel.GetComponent<UINotification>();
		notificationCanvas.SetNotification(this);
	}
}

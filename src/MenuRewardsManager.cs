/*
 * Runs the main menu's two reward offers: a daily chest that unlocks a fixed number of hours after
 * the last claim, and a chest for watching a rewarded video. A once-a-second poll drives the
 * button states and the countdown text. The daily offer hides the ad button while it is available.
 * Claims and finished ads record the reward with BoxController and switch UIMenuController to the
 * chest panel.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class MenuRewardsManager : MonoBehaviour
{
	public static MenuRewardsManager instance = null;

	/// <summary>
	/// Hours that must pass since LastDailyRewardDate before the daily chest can be claimed again;
	/// it is compared against TotalHours.
	/// </summary>
	private const int DAILY_REWARD_TIME = 5;

	public Button dailyRewardButton;
	public Text dailyRewardText;
	public GameObject adsRewardButton;
	/// <summary>
	/// Set while the daily chest is claimable; it blocks the polling branch and the ad button until
	/// GetDailyReward clears it.
	/// </summary>
	private bool dailyRewardActive;
	private bool adsRewardActive;
	
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}

		// Polls every second, starting immediately, rather than every frame.
		InvokeRepeating("RewardsUpdate", 0, 1.0f);
	}
	
	void RewardsUpdate()
	{
		// Once the ad button is shown, this branch no longer runs, so the button stays up until a
		// finished ad or a claimable daily chest hides it.
		if(!adsRewardActive)
		{
			if(!dailyRewardActive && AdManager.AdReady("rewardedVideo"))
			{
				adsRewardActive = true;
				adsRewardButton.SetActive(true);
			}
			else
			{
				adsRewardActive = false;
				adsRewardButton.SetActive(false);
			}
		}

		if(!dailyRewardActive)
		{
			if((DateTime.Now-PlayerDataHelper.instance.LastDailyRewardDate).TotalHours >= DAILY_REWARD_TIME)
			{
				dailyRewardActive = true;
				adsRewardActive = false;

				dailyRewardText.text = string.Empty;
				dailyRewardButton.interactable = true;
				adsRewardActive = false;
				adsRewardButton.SetActive(false);
				dailyRewardButton.GetComponent<UIPulsate>().enabled = true;

			}
			else
			{
				dailyRewardButton.GetComponent<UIPulsate>().enabled = false;
				dailyRewardButton.transform.localScale = Vector3.one;

				// Countdown digits come from the parts of the elapsed span, not from its total.
				// For example, 1 h 20 min 5 s elapsed gives 4-1=3, 59-20=39 and 59-5=54, shown as
				// "03:39:54".
				string hours = (DAILY_REWARD_TIME-1 - (DateTime.Now-PlayerDataHelper.instance.LastDailyRewardDate).Hours).ToString();
				if(hours.Length == 1)
					hours = "0"+hours;

				string minutes = (59 - (DateTime.Now-PlayerDataHelper.instance.LastDailyRewardDate).Minutes).ToString();
				if(minutes.Length == 1)
					minutes = "0"+minutes;

				string seconds = (59 - (DateTime.Now-PlayerDataHelper.instance.LastDailyRewardDate).Seconds).ToString();
				if(seconds.Length == 1)
					seconds = "0"+seconds;

				dailyRewardText.text = hours + ":" + minutes + ":" + seconds;

			}
		}
	}

	public void ShowAd()
	{
		// The result arrives asynchronously in MenuAdCallbackhandler.
		AdManager.instance.ShowAd(MenuAdCallbackhandler, "rewardedVideo");
	}

	private void MenuAdCallbackhandler(ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("Ad Finished");
			adsRewardActive = false;
			adsRewardButton.SetActive(false);
			BoxController.instance.SetAdsChestReward();
			UIMenuController.instance.SelectPanel(UIMenuController.instance.panels[(int)PanelEnum.ChestPanel]);
			break;
		case ShowResult.Skipped:
			Debug.Log ("Ad skipped");
			// Skipped and failed ads grant nothing and return to the base buttons panel.
			UIMenuController.instance.SelectPanel(UIMenuController.instance.panels[(int)PanelEnum.BaseButtonsPanel]);
			break;
		case ShowResult.Failed:
			Debug.Log ("Ad failed");
			UIMenuController.instance.SelectPanel(UIMenuController.instance.panels[(int)PanelEnum.BaseButtonsPanel]);
			break;
		}
	}

	public void GetDailyReward()
	{
		// Storing the current time restarts the wait. The next poll sees that less than
		// DAILY_REWARD_TIME hours have passed and shows the countdown again.
		PlayerDataHelper.instance.LastDailyRewardDate = DateTime.Now;
		dailyRewardActive = false;
		dailyRewardButton.interactable = false;
		BoxController.instance.SetDailyChestReward();
		UIMenuController.instance.SelectPanel(UIMenuController.instance.panels[(int)PanelEnum.ChestPanel]);
	}
}

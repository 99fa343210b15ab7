using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded videos through Unity Ads, for the menu's ad chest and the video revive.
/// </summary>
public class AdManager : MonoBehaviour
{
	public static AdManager instance = null;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad(gameObject);
	}

	public static bool AdReady(string placement)
	{
		return Advertisement.IsReady(placement);
	}

	public void ShowAd(Action<ShowResult> callback, string placement)
	{
		Advertisement.Show(placement, new ShowOptions { resultCallback = callback });
	}
}

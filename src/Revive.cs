/*
 * Runs the revive screen that counts down to game over unless the player revives first. A revive
 * can be paid for with crystals or earned by watching a rewarded video, and both paths raise the
 * "Revive" event. This component keeps the per-run state, the video revive count and the crystal
 * price, and the "NewGame" event resets both. Each time the panel is shown, OnEnable rebuilds its
 * texts and restarts the countdown and the ad polling.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Revive : MonoBehaviour
{
    private const int MAX_INFINITE_VIDEO_REVIVES = 1;    // this many free revives, then you have to pay

    public float gameOverTime = 5f;

    public Button reviveVideoButton;
    public Text reviveCrystalsText;
    public GameObject revivePanel;
    public GameObject outOfCrystalsPanel;
    public GameObject shopPanel;    // to disable, if enabled...

    // Gem & Chest counter
    public Text goldText;
    public Text crystalsText;
    public Text gameOverIn;
    
    private float gameOverTimer = 0f;
    private bool Infinite { get { return GameController.instance.Infinite; } }
    /// <summary>
    /// Counts finished video revives in this run; it only limits the button in infinite mode.
    /// </summary>
    private int infiniteVideoRevives = 0;

    /// <summary>
    /// Crystal cost of the next revive: it doubles after each paid revive in infinite mode (1, 2,
    /// 4...) and goes back to 1 on NewGame.
    /// </summary>
    int revivePrice = 1;

    void Awake()
    {
        // The listener stays registered while the panel is hidden, so the reset still reaches this
        // object between showings.
        EventManager.StartListening("NewGame", NewGame);
    }

    void OnDestroy()
    {
        EventManager.StopListening("NewGame", NewGame);
    }

    void OnEnable()
    {
        revivePanel.SetActive(true);
        outOfCrystalsPanel.SetActive(false);
        shopPanel.SetActive(false);

        gameOverTimer = 0f;

        goldText.text = Mathf.RoundToInt(PlayerController.instance.gold).ToString();
        crystalsText.text = PlayerController.instance.crystals.ToString();

        // The direct call sets the button state at once; the repeating call rechecks it every 0.5
        // s until OnDisable cancels it.
        ReviveUpdate();
        InvokeRepeating("ReviveUpdate", 0f, 0.5f);

        string crystalsWord = revivePrice == 1 ? "CRYSTAL" : "CRYSTALS";
        // The price text is built only here, so a doubled price appears the next time the panel is
        // enabled.
        reviveCrystalsText.text = "REVIVE WITH <color=#FF7038FF>\n" + revivePrice.ToString() + "</color> " + crystalsWord;
    }

    void OnDisable()
    {
        CancelInvoke("ReviveUpdate");
    }

    // Enable the video button when an ad is ready and a video revive is still allowed
    void ReviveUpdate()
    {
        if(AdManager.AdReady("rewardedVideo"))      // check both infinite and less than available infinite, OR not infinite...
        {
            // This reads as (Infinite && count < max) || !Infinite: outside infinite mode any
            // ready ad enables the button, and in infinite mode only the first video revive does.
            if(Infinite && infiniteVideoRevives < MAX_INFINITE_VIDEO_REVIVES || !Infinite)
            {
                reviveVideoButton.interactable = true;
                return;
            }
        }
            reviveVideoButton.interactable = false;
    }

    void Update()
    {
        // Countdown, then Game(not)Over
        gameOverTimer += Time.deltaTime;
        // With gameOverTime 5 and 1.3 s elapsed, RoundToInt(3.7) shows "Game Over in 4 seconds..".
        gameOverIn.text = "Game Over in " + Mathf.RoundToInt((gameOverTime - gameOverTimer)).ToString() + " seconds..";
        if (gameOverTimer > gameOverTime)
            GameOver();

    }

    public void GameOver()
    {
        UIController.instance.revivePanel.SetActive(false);
        UIController.instance.gameOverPanel.SetActive(true);
    }

    private void NewGame()
    {
        infiniteVideoRevives = 0;
        revivePrice = 1;
    }

    // Revive for crystals
    public void ReviveWithCrystals()
    {
        if(PlayerDataHelper.instance.Crystals >= revivePrice)   // we can afford this
        {
            EventManager.TriggerEvent("Revive");
            PlayerDataHelper.instance.Crystals -= revivePrice;

            if(Infinite)
                revivePrice *= 2;
        }
        else
        {
            outOfCrystalsPanel.SetActive(true);
            // Disabling this object stops the countdown and ad polling through OnDisable.
            gameObject.SetActive(false);
        }
    }

    public void ShowReviveAd()
    {
        AdManager.instance.ShowAd(ReviveAdCallbackhandler, "rewardedVideo");
    }

    private void ReviveAdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished");

                // Only a finished ad revives and counts toward the limit; skipped or failed ads
                // just log, and the countdown keeps running.
                EventManager.TriggerEvent("Revive");

                reviveVideoButton.interactable = false;
                infiniteVideoRevives++;
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("Ad failed");
                break;
        }
    }
}

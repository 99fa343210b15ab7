/*
 * Acts as the single HUD hub, reachable through the static instance field. It holds the
 * inspector-assigned texts, sliders and panels, and other code pushes values into them through its
 * setters. It also handles the end of a run: it pauses the game and opens the end-game panel,
 * restarts through GameController, or returns to the menu. The menu return uses an async scene
 * load whose progress Update mirrors on the loading slider.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour {

    public static UIController instance = null;

    public Text distanceText;

    public Text goldText;
    public Text crystalsText;

    public Text ammoText;

    public Slider reloadSlider;

    public GameObject gameOverPanel;
    public GameObject revivePanel;


    public Slider bossHealthBar;
    public GameObject bonusPanel;
    public GameObject bonusSlider;

    public GameObject levelCompletedPanel;
    public GameObject bossDefeatedPanel;

    public GameObject difficultySelectionPanel;

    public GameObject loadingPanel;

    public GameObject infiniteRewardPanel;
    public Text infiniteRewardText;

    public Slider mountTimerSlider;

    public Slider loadingSlider;

    public Slider shootSlider;	// right under character, shoot!

    public GameObject endGamePanel;

    public GameObject pausedPanel;

    public GameObject weaponUpgradeNotification;    // "do you want a new weapon?"

    public GameObject horseshoeNotification;    // horseshoe, you "win"
    [HideInInspector]
    public bool horseshoeGranted;

    AsyncOperation loadingOp = null;

    private void Awake()
    {
        // The first instance wins, and a later duplicate destroys its whole GameObject, not just
        // this component.
        if (instance == null)
            instance = this;
        else
            Destroy(gameObject);
    }

    private void Update()
    {
        // Update loading bar if there is a scene being loaded
        if (null != loadingOp)
        {
            loadingSlider.gameObject.SetActive(true);
            loadingSlider.value = loadingOp.progress;
        }
    }

    public void ShowEndGamePanel()
    {
        GameController.instance.PauseGame(true);
        GameController.instance.unpausedSnapshot.TransitionTo(1f);

        endGamePanel.SetActive(true);

        // The notification appears only if horseshoeGranted is already true when this panel opens.
        if(horseshoeGranted)
            horseshoeNotification.SetActive(true);

    }

    public void RestartLevel()
    {
        // Player data is stored before NewGame(false) starts the new run.
        GameController.instance.StorePlayerData();
        GameController.instance.NewGame(false);
    }

    public void SetInfiniteReward(int reward)
    {
        infiniteRewardPanel.SetActive(true);
        infiniteRewardText.text = reward.ToString();
    }


    public void UpdateAmmo(int left, int total, bool reload)
    {
        // reload
        if (reload)
        {
            // A reload shows the slider from 0 and leaves the ammo text unchanged, and
            // UpdateReloadSlider then advances it.
            reloadSlider.gameObject.SetActive(true);
            reloadSlider.value = 0f;
            return;
        }

        // Ammo left
        ammoText.text = left.ToString() + "/" + total.ToString();
        // For example, left 7 and total 30 shows "7/30" and hides the reload slider.
        reloadSlider.gameObject.SetActive(false);
    }

    public void UpdateReloadSlider(float currentTime, float maxTime)
    {
        // A Slider clamps its value into its range, so the max is set first; otherwise a
        // currentTime of 1.5 would clamp to an old max of 1.
        reloadSlider.maxValue = maxTime;
        reloadSlider.value = currentTime;
    }

    public void SetMountTimer(float time, float totalTime)
    {
        // A negative time hides the bar, while zero or more shows it.
        if(time >= 0)
        {
            mountTimerSlider.maxValue = totalTime;
            mountTimerSlider.value = time;
            mountTimerSlider.gameObject.SetActive(true);
        }
        else
            mountTimerSlider.gameObject.SetActive(false);
    }

    public void SetLevelCompleted()
    {
        levelCompletedPanel.SetActive(true);
        EventManager.TriggerEvent("Pause");
    }

    public void SetBossDefeated()
    {
        bossDefeatedPanel.SetActive(true);	// that's it! real quick!! LETS GOOO!
    }

    public void SetMaxBossHealth(int hp)
    {
        bossHealthBar.maxValue = hp;
        bossHealthBar.value = hp;
    }

    public void SetBossHealth(int hp)
    {
        bossHealthBar.value = hp;
    }

    public void SetDistance(int distance)
    {
        // Infinite runs show the raw distance; other runs clamp it, so 1250 in a 1000 level shows
        // "1000/1000".
        if (GameController.instance.Infinite)
            distanceText.text = distance.ToString();
        else
            distanceText.text = Mathf.Clamp(distance, 0, GameController.instance.LevelDistance).ToString() + "/" + GameController.instance.LevelDistance.ToString();
    }

    public void ShareYourScore()
    {
        if (SocialController.Instance != null)
            SocialController.Instance.SubmitDistanceScore();
    }

    public void SetGold(int gold)
    {
        goldText.text = gold.ToString();
    }

    public void SetCrystals(int crystals)
    {
        crystalsText.text = crystals.ToString();
    }


    public void LoadMenu()
    {
        // Show loading screen, start async load..
        loadingPanel.SetActive(true);

        // The game is exited and its data saved before the async load of build index 0 begins.
        GameController.instance.ExitToMenu();
        GameController.instance.StorePlayerData();

        loadingOp = SceneManager.LoadSceneAsync(0);
    }

    public void ShowDifficultySelection(bool show)
    {
        difficultySelectionPanel.SetActive(show);
    }

    public void ActivateObject(GameObject obj)
    {
        obj.SetActive(true);
    }

    public void DeactivateObject(GameObject obj)
    {
        obj.SetActive(false);
    }
}

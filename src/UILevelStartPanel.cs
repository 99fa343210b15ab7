/*
 * Each time the panel is enabled, SetLevel reads the current level name and difficulty from
 * GlobalGameController and rebuilds the panel. It shows the level number, boss image, collected
 * marker and boss gold reward, and recreates the mission rows. It adds one row from
 * missionItemPrefab for each mission available at this difficulty, marks it from the completed
 * set, and gives every row the same gold and crystal reward strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelStartPanel : MonoBehaviour {

    public Text levelText;
    public Image bossImage;
    public GameObject collectedText;
    public Text rewardText;
    public GameObject missionList;
    public GameObject missionItemPrefab;
    public GameObject levels;

    public Sprite[] bossImages;

    private void OnEnable()
    {
        SetLevel();
    }

    private void SetLevel()
    {
        int levelDifficulty = GlobalGameController.instance.currentLevelDifficulty;
        string currentLevel = GlobalGameController.instance.currentLevel;

        int levelNumber;
        // The level number comes from the name's trailing digits. A name ending in '0' gives two
        // digits ("Level10" gives 10); other names give one ("Level7" gives 7).
        if(currentLevel[currentLevel.Length - 1] == '0')
        {
            levelNumber = int.Parse(currentLevel.Substring(currentLevel.Length - 2));
        }
        else
        {
            levelNumber = int.Parse(currentLevel.Substring(currentLevel.Length - 1));
        }
        levelText.text = "LEVEL " + levelNumber.ToString();
        // Level numbers start at 1 but bossImages starts at 0.
        bossImage.sprite = bossImages[levelNumber - 1];

        if(PlayerDataHelper.instance.IsBossDefeated(currentLevel, levelDifficulty))
        {
            collectedText.SetActive(true);
        }
        else
        {
            collectedText.SetActive(false);
        }

        try
        {
            // The reward comes from the first boss's bossGoldReward, indexed by difficulty minus
            // one (difficulty 1 reads element 0). Any exception only logs a warning, and the text
            // keeps its previous value.
            rewardText.text = PlayerDataHelper.instance.GetLevelPrefabData(currentLevel).levelBosses[0].boss.GetComponent<Boss>().bossGoldReward[levelDifficulty - 1].ToString();
        }catch
        {
            Debug.LogWarning("BOSS GOLD REWARD MESSED UP!");
        }

        // Destroy takes effect at the end of the frame, so childCount does not shrink during the
        // loop, and the old rows still exist this frame beside the new ones.
        for (int i = 0; i < missionList.transform.childCount; ++i)
        {
            Destroy(missionList.transform.GetChild(i).gameObject);
        }

        // The mission lookups take difficulty minus one, while the gold reward takes the
        // difficulty itself cast to LevelDifficulty.
        LevelMissions availableMissions = PlayerDataHelper.instance.GetAvailableLevelMissions(currentLevel, levelDifficulty - 1);
        LevelMissions completedMissions = PlayerDataHelper.instance.GetCompletedLevelMissions(currentLevel, levelDifficulty - 1);
        string goldReward = PlayerDataHelper.instance.GetLevelMissionGoldReward(currentLevel, (LevelDifficulty)levelDifficulty).ToString();
        string crystalsReward = PlayerDataHelper.instance.MissionCrystalsReward.ToString();      

        if (availableMissions.killHalf)
        {
            GameObject missionText = Instantiate(missionItemPrefab);
            // The order of these if blocks sets the order of the rows in the list.
            missionText.transform.SetParent(missionList.transform);

            UIMissionText text = missionText.GetComponent<UIMissionText>();
            // Each row's completed flag is the matching field of completedMissions.
            text.SetMissionStatus("INCAPACITATE " + 50 + "% BANDITS", goldReward, crystalsReward, completedMissions.killHalf);
        }

        if (availableMissions.machinegun)
        {
            GameObject missionText = Instantiate(missionItemPrefab);
            missionText.transform.SetParent(missionList.transform);

            UIMissionText text = missionText.GetComponent<UIMissionText>();
            text.SetMissionStatus("USE MACHINEGUN", goldReward, crystalsReward, completedMissions.machinegun);
        }

        if (availableMissions.shotgun)
        {
            GameObject missionText = Instantiate(missionItemPrefab);
            missionText.transform.SetParent(missionList.transform);

            UIMissionText text = missionText.GetComponent<UIMissionText>();
            text.SetMissionStatus("USE SHOTGUN", goldReward, crystalsReward, completedMissions.shotgun);
        }

        if (availableMissions.pistol)
        {
            GameObject missionText = Instantiate(missionItemPrefab);
            missionText.transform.SetParent(missionList.transform);

            UIMissionText text = missionText.GetComponent<UIMissionText>();
            text.SetMissionStatus("USE PISTOL", goldReward, crystalsReward, completedMissions.pistol);
        }

        if (availableMissions.rocket)
        {
            GameObject missionText = Instantiate(missionItemPrefab);
            missionText.transform.SetParent(missionList.transform);

            UIMissionText text = missionText.GetComponent<UIMissionText>();
            text.SetMissionStatus("USE ROCKETS", goldReward, crystalsReward, completedMissions.rocket);
        }

        if (availableMissions.noKills)
        {
            GameObject missionText = Instantiate(missionItemPrefab);
            missionText.transform.SetParent(missionList.transform);

            UIMissionText text = missionText.GetComponent<UIMissionText>();
            text.SetMissionStatus("DON'T SHOOT BANDITS", goldReward, crystalsReward, completedMissions.noKills);
        }

        if (availableMissions.cashCollect)
        {
            GameObject missionText = Instantiate(missionItemPrefab);
            missionText.transform.SetParent(missionList.transform);

            UIMissionText text = missionText.GetComponent<UIMissionText>();
            text.SetMissionStatus("COLLECT " + 80 + "% CASH", goldReward, crystalsReward, completedMissions.cashCollect);
        }
    }
}

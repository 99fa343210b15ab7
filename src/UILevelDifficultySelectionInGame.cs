/*
 * Lets the player pick the difficulty of the next level while the game is paused. On enable it
 * raises "Pause", caches the next level's name and shows its current difficulty. Hard and Veteran
 * are unlocked only by completing the difficulty below them. SelectDifficulty rebuilds the status
 * text and the mission list, and it writes the choice into nextLevel.levelDifficulty, which is the
 * value kept for the next level. Disabling the panel raises "UnPause".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILevelDifficultySelectionInGame : MonoBehaviour
{
    public Text levelText;
    public Text levelStatus;
    public Text difficultyText;

    public Button hardButton;
    public Button veteranButton;

    public GameObject missionList;
    public GameObject missionItemPrefab;


    private string currentLevel;

    private void OnEnable()
    {
        EventManager.TriggerEvent("Pause");

        // This must be set before SelectDifficulty runs below, because that method reads
        // currentLevel.
        currentLevel = GameController.instance.currentLevel.nextLevel.levelName;

        levelText.text = currentLevel;
        // Passing the stored difficulty writes the same value back and only refreshes the texts
        // and the list.
        SelectDifficulty(GameController.instance.currentLevel.nextLevel.levelDifficulty);

        if (PlayerDataHelper.instance.IsLevelCompleted(currentLevel, 1))
            hardButton.interactable = true;
        else
            hardButton.interactable = false;

        // With the check above, Hard needs the level completed at difficulty 1 and Veteran at 2,
        // so a player who has cleared only Normal gets Hard but not Veteran.
        if (PlayerDataHelper.instance.IsLevelCompleted(currentLevel, 2))
            veteranButton.interactable = true;
        else
            veteranButton.interactable = false;

    }

    private void OnDisable()
    {
        EventManager.TriggerEvent("UnPause");
    }

    /// <summary>
    /// Difficulty runs from 1 to 3; other values keep the old difficulty text. Object.Destroy is
    /// deferred to the end of the frame, so childCount does not shrink during the cleanup loop and
    /// every old item is reached.
    /// </summary>
    public void SelectDifficulty(int difficulty)
    {
        // Clean mission list 
        for (int i = 0; i < missionList.transform.childCount; i++)
            Object.Destroy(missionList.transform.GetChild(i).gameObject);

        GameController.instance.currentLevel.nextLevel.levelDifficulty = difficulty;

        // Check if the level was completed in this difficulty
        if (PlayerDataHelper.instance.IsLevelCompleted(currentLevel, difficulty))
            levelStatus.text = "COMPLETED";
        else
            levelStatus.text = "NOT COMPLETED";

        
        // Another cool text
        if (difficulty == 1) difficultyText.text = "NORMAL";
        if (difficulty == 2) difficultyText.text = "HARD";
        if (difficulty == 3) difficultyText.text = "VETERAN";


        // List mission related to the level and if they were completed or not.
        // These ifs are needed for the text only
        LevelMissions availableMissions = PlayerDataHelper.instance.GetAvailableLevelMissions(currentLevel, difficulty - 1);
        // The mission lookups take difficulty - 1 while IsLevelCompleted takes difficulty itself,
        // so HARD (2) reads mission set 1.
        LevelMissions completedMissions = PlayerDataHelper.instance.GetCompletedLevelMissions(currentLevel, difficulty - 1);

        if(availableMissions.killHalf)
        {
            // Each available mission adds one item in this fixed order, green if completed and red
            // if not. The prefab needs a Text on its root for GetComponent to find it.
            GameObject inst = Object.Instantiate(missionItemPrefab);
            inst.transform.SetParent(missionList.transform);

            Text t = inst.GetComponent<Text>();
            t.text = "KILL 50%";

            if (completedMissions.killHalf)
                t.color = Color.green;
            else
                t.color = Color.red;
        }

        if (availableMissions.machinegun)
        {
            GameObject inst = Object.Instantiate(missionItemPrefab);
            inst.transform.SetParent(missionList.transform);

            Text t = inst.GetComponent<Text>();
            t.text = "MACHINEGUN";

            if (completedMissions.machinegun)
                t.color = Color.green;
            else
                t.color = Color.red;
        }

        if (availableMissions.shotgun)
        {
            GameObject inst = Object.Instantiate(missionItemPrefab);
            inst.transform.SetParent(missionList.transform);

            Text t = inst.GetComponent<Text>();
            t.text = "SHOTGUN";

            if (completedMissions.shotgun)
                t.color = Color.green;
            else
                t.color = Color.red;
        }
        if (availableMissions.pistol)
        {
            GameObject inst = Object.Instantiate(missionItemPrefab);
            inst.transform.SetParent(missionList.transform);

            Text t = inst.GetComponent<Text>();
            t.text = "PISTOL";

            if (completedMissions.pistol)
                t.color = Color.green;
            else
                t.color = Color.red;
        }
        if (availableMissions.rocket)
        {
            GameObject inst = Object.Instantiate(missionItemPrefab);
            inst.transform.SetParent(missionList.transform);

            Text t = inst.GetComponent<Text>();
            t.text = "rocket";

            if (completedMissions.rocket)
                t.color = Color.green;
            else
                t.color = Color.red;
        }
        if (availableMissions.noKills)
        {
            GameObject inst = Object.Instantiate(missionItemPrefab);
            inst.transform.SetParent(missionList.transform);

            Text t = inst.GetComponent<Text>();
            t.text = "noKills";

            if (completedMissions.noKills)
                t.color = Color.green;
            else
                t.color = Color.red;
        }
        if (availableMissions.cashCollect)
        {
            GameObject inst = Object.Instantiate(missionItemPrefab);
            inst.transform.SetParent(missionList.transform);

            Text t = inst.GetComponent<Text>();
            t.text = "CashCollect";

            if (completedMissions.cashCollect)
                t.color = Color.green;
            else
                t.color = Color.red;
        }
    }
}

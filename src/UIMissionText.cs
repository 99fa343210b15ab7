/*
 * Fills one mission row, as built by UILevelStartPanel. It shows the name and the reward amounts
 * with a "+" prefix, shows the checkmark only when the mission is completed, and colors all three
 * texts with the completed or not-completed color.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMissionText : MonoBehaviour {

    public Text missionText;
    public Text cashText;
    public Text crystalsText;
    public Image missionCompletedCheckmark;

    public Color missionCompletedColor = Color.green;
    public Color missionNotCompletedColor = Color.white;
    
    public void SetMissionStatus(string name, string cashReward, string crystalsReward, bool completed)
    {
        missionText.text = name;
        // Rewards arrive already formatted as strings; "50" shows as "+50".
        cashText.text = "+" + cashReward;
        crystalsText.text = "+" + crystalsReward;
        SetMissionCheckmark(completed);

        if (completed)
        {
            missionText.color = missionCompletedColor;
            cashText.color = missionCompletedColor;
            crystalsText.color = missionCompletedColor;
        }
        else
        {
            missionText.color = missionNotCompletedColor;
            cashText.color = missionNotCompletedColor;
            crystalsText.color = missionNotCompletedColor;
        }        
    }

    public void SetMissionCheckmark(bool isChecked)
    {
        // Changes only the checkmark; the text colors stay as they are.
        missionCompletedCheckmark.enabled = isChecked;
    }
}

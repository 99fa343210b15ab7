/*
 * Saved state of one achievement, whose definition is looked up by ID through PlayerDataHelper.
 * SetCompleted marks it done, notifies AchievementController by name and reports full progress to
 * the social platform. A successful report sets reported and saves the player data.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

[Serializable]
public class SingleAchievement
{
    public int achievementId;
    public bool completed;
    public bool reported;
    public SingleAchievement(SingleAchievementInfo achievementData)
    {
        achievementId = achievementData.achievementId;
    }


    public void SetCompleted()
    {
        SingleAchievementInfo currentAchievementInfo = PlayerDataHelper.instance.GetAchievementDataById(achievementId);
        completed = true;
       

        AchievementController.instance.CompleteAchievement(currentAchievementInfo.name);
        ReportAchievementCompleted();
    }
    public void ReportAchievementCompleted()
    {
        SingleAchievementInfo currentAchievementInfo = PlayerDataHelper.instance.GetAchievementDataById(achievementId);

        // When the user is not authenticated, nothing is sent and reported stays false.
        if (Social.localUser.authenticated)
        {
            // A progress of 100 marks the achievement as fully complete.
            Social.ReportProgress(currentAchievementInfo.googlePlayID, 100, (bool success) =>
            {
                if (success)
                {
                    reported = true;
                    PlayerData.instance.StorePlayerData();
                }
            });
        }
    }
}

/*
 * Connects to Unity's Social API for login, the achievement and leaderboard screens, and top-score
 * submission. A successful login stores a PlayerPrefs flag, and Initialize checks that flag on the
 * next start to log in again. Each successful login also submits the top score. When the user is
 * not authenticated, the show methods and score submission pass themselves to Login as the
 * callback, so they run again once login succeeds.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenterConnect : ISocialConnect
{
    private static string DISTANCE_LEADERBOARD = "YOUR_DISTANCE_LEADERBOARD_ID";

    private static Action<bool> nl;

    public GameCenterConnect()
    {

    }

    public void Initialize()
    {
        if (PlayerPrefs.GetInt("GooglePlayLoggedIn") == 1)
        {
            Login();
        }
    }

    public void Login(Action callback = null)
    {
        // When the user is already authenticated nothing happens, and the callback is not invoked.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    PlayerPrefs.SetInt("GooglePlayLoggedIn", 1);
                    PlayerPrefs.Save();
                    SubmitDistanceScore();
                }
                // The callback runs only on success, so a failed login ends the retry.
                if (success && callback != null)
                    callback();
            });
        }
    }


    public void ShowAchievements()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            Login(ShowAchievements);
        }
    }

    public void ShowLeaderBoard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
            PlayerDataHelper.instance.CheckAchievementsReported();
        }
        else
        {
            Login(ShowLeaderBoard);
        }


    }
    public void SubmitDistanceScore()
    {
        // Nothing is reported without a GameController or with a top score of zero or less.
        if (!GameController.instance || GameController.instance.TopScore <= 0)
            return;
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(GameController.instance.TopScore, DISTANCE_LEADERBOARD, success =>
            {
                Debug.LogWarning("Posted score Successfully? " + success);
            });
        }
        else
        {
            // A score submission starts a login only for users who have logged in before.
            if (PlayerPrefs.GetInt("GooglePlayLoggedIn") == 1)
            {
                Login(SubmitDistanceScore);
            }
        }
    }
}

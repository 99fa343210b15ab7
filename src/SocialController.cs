using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using System;

/// <summary>
/// Forwards every call to one ISocialConnect implementation chosen in Awake.
/// </summary>
public class SocialController : MonoBehaviour, ISocialConnect
{
    private ISocialConnect socialConnect;

    public static SocialController Instance = null;


    private void Awake()
    {
        //Check if instance already exists
        if (Instance == null)
            //if not, set instance to this
            Instance = this;
        //If instance already exists and it's not this:
        else if (Instance != this)
        {
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a SocialController.
            Destroy(gameObject);
            return;
        }

        socialConnect = new GooglePlayScr();

        Initialize();
    }

    public void Initialize()
    {
        socialConnect.Initialize();
    }

    public void Login(Action callback = null)
    {
        socialConnect.Login(callback);

    }

    public void ShowAchievements()
    {
        socialConnect.ShowAchievements();
    }

    public void ShowLeaderBoard()
    {
        socialConnect.ShowLeaderBoard();
    }

    public void SubmitDistanceScore()
    {
        socialConnect.SubmitDistanceScore();
    }
}

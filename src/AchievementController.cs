using UnityEngine;

/// <summary>
/// Achievement group ids (the catalog's groupID) and the banner shown when one is completed.
/// </summary>
public class AchievementController : MonoBehaviour
{
	public const int FALL_INTO_HOLE = 1;
	public const int HIT_CACTUS = 2;
	public const int KILLED_BY_BOT = 3;
	public const int MACHINEGUN_SHOOT = 4;
	public const int NOSHOOTING_RUN = 5;
	public const int ONERUNHIT_OBSTACLE = 6;
	public const int PISTOL_SHOOT = 7;
	public const int RELOAD = 8;
	public const int ROCKET_SHOOT = 9;
	public const int SHOTGUN_SHOOT = 10;
	public const int SIDE_BUMP = 11;
	public const int SIMPLE_JUMP = 12;
	public const int TOTALHIT_OBSTACLE = 13;

	public static AchievementController instance = null;

	public GameObject bannerPrefab;
	public Transform bannerParent;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// The banner slides in and out by itself, then destroys itself.
	/// </summary>
	public void CompleteAchievement(string name)
	{
		GameObject banner = Instantiate(bannerPrefab, bannerParent);
		banner.GetComponent<UIAchievementCompleted>().SetAchievementText(name);
	}
}

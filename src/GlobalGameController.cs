using UnityEngine;

// The level and difficulty chosen in the menu, kept across scene loads for the game scene.
public class GlobalGameController : MonoBehaviour
{
	public static GlobalGameController instance = null;

	public string currentLevel = "Level1";
	public int currentLevelDifficulty = 1;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}

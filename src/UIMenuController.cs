using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The menu scene's panels and shop tabs, the character preview, the menu sounds and the start
/// of a level.
/// </summary>
public class UIMenuController : MonoBehaviour
{
	public static UIMenuController instance = null;

	public GameObject[] panels; // indexed by PanelEnum
	public GameObject[] shopTabs;

	public UIShopPanelCharacter characterPreview;

	RandomizedSound menuSounds;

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

		menuSounds = GetComponent<RandomizedSound>();
	}

	public void SelectPanel(GameObject panel)
	{
		Show(panels, panel);
	}

	public void SelectShopTab(GameObject tab)
	{
		Show(shopTabs, tab);
	}

	// Hides the others first, so the shown one wakes up alone.
	void Show(GameObject[] group, GameObject shown)
	{
		for (int i = 0; i < group.Length; i++)
		{
			if (group[i] != shown)
				group[i].SetActive(false);
		}
		shown.SetActive(true);
	}

	public void LoadCharacter(int player, int skin)
	{
		PlayerDataHelper.instance.EquipCharacter(player, skin);
		RebuildPreview();
	}

	public void LoadHat(int id)
	{
		PlayerDataHelper.instance.EquipHat(id);
		RebuildPreview();
	}

	public void LoadWeapon(int id)
	{
		PlayerDataHelper.instance.EquipWeapon(id);
		RebuildPreview();
	}

	// The preview builds the equipped character when enabled.
	void RebuildPreview()
	{
		characterPreview.enabled = false;
		characterPreview.enabled = true;
	}

	public void PlayButtonSound()
	{
		menuSounds.PlayRandom("ButtonPress");
	}

	public void PlayChestReward()
	{
		menuSounds.PlayRandom("ChestReward");
	}

	public void PlayCrystalExchange()
	{
		menuSounds.PlayRandom("CrystalExchange");
	}

	/// <summary>
	/// Loads the game scene, which plays GlobalGameController's level at its difficulty.
	/// </summary>
	public void StartLevel()
	{
		SelectPanel(panels[(int)PanelEnum.LoadingPanel]);
		SceneManager.LoadSceneAsync(1);
	}

	public void StartLevel(string levelName)
	{
		GlobalGameController.instance.currentLevel = levelName;
		StartLevel();
	}
}

/*
 * Keeps the settings of two reward chests and opens whichever one is currently selected, applying
 * the reward to the player's saved data. A single instance is reached through the static field,
 * and the ads chest is selected in Awake until SetDailyChestReward switches it. OpenChest makes a
 * weighted random pick over the selected chest's items, then GetReward turns that item into
 * currency, an unlock or an upgrade, saves, and hands the display name, sprite and model back
 * through out parameters. Two player variables change the first openings: the first ads chest
 * forces its roll, and the first chest ever opened always pays crystals.
 */
using UnityEngine;

/// <summary>
/// Controller which stores chest settings and opens it, providing reward
/// </summary>
public class BoxController : MonoBehaviour {

	const int FIRST_TIME_CRYSTALS = 10;
	const int LEVEL_GOLD_DOUBLE_REWARD = 5;
	const float GOLD_INCREASE_MOD = 1.3f;
	
	/// <summary>
	/// The first BoxController to wake becomes the shared instance, and any later duplicate
	/// destroys its own game object.
	/// </summary>
	public static BoxController instance = null;

	public BoxDropChance adsChest;
	public BoxDropChance dailyChest;

	public Sprite crystalSprite;

	BoxDropChance currentSelectedChest;
	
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
		
		SetAdsChestReward();
	}

	public void SetAdsChestReward()
	{
		currentSelectedChest = adsChest;
	}

	public void SetDailyChestReward()
	{
		currentSelectedChest = dailyChest;
	}

	public void OpenChest(out GameObject rewardModel, out string rewardName, out Sprite rewardSprite)
	{
		// The roll is cumulative: with chances 60 and 40, a roll of 75 passes the first entry (60
		// < 75) and picks the second (100 >= 75); a roll above the total chance falls through to
		// the empty results at the end.
		float randValueToPick = Random.Range(0f, 100f);
		
		float cumDropChance = 0;

		if (currentSelectedChest.Equals(adsChest) && PlayerDataHelper.instance.GetVariable("FirstAdsCrystalRecieved") == 0)
		{
			PlayerDataHelper.instance.SetVariable("FirstAdsCrystalRecieved", 1);
			// Forcing the roll to 100 selects the entry whose running total first reaches 100,
			// which is the last entry when the chances add up to exactly 100.
			randValueToPick = 100f;
		}
		
		for (int i = 0; i < currentSelectedChest.droppedItems.Count; i++)
		{
			cumDropChance += currentSelectedChest.droppedItems[i].dropChance;
			if (randValueToPick <= cumDropChance)
			{
				GetReward(currentSelectedChest.droppedItems[i].item, out rewardModel, out rewardName, out rewardSprite);
				return;
			}
		}

		rewardSprite = null;
		rewardName = string.Empty;
		rewardModel = null;
	}

	void GetReward(BoxDrops drop, out GameObject rewardModel, out string rewardName, out Sprite rewardSprite)
	{
		// The sprite is set to null here so that the cases which never assign one (gun, horse and
		// default) still return a value.
		rewardSprite = null;
		
		if (PlayerDataHelper.instance.GetVariable("ChestOpened") == 0)
		{
			// Until "ChestOpened" is set, any rolled item is replaced by crystals, and the crystal
			// case below then pays FIRST_TIME_CRYSTALS and sets the flag.
			drop = BoxDrops.CRYSTAL_DROP;
		}
		
		switch (drop)
		{
			case BoxDrops.GOLD_DROP:
			{
				int goldToReward = 0;
				
				float randValueToPick = Random.Range(0f, 100f);
				
				float cumDropChance = 0;
				
				for (int i = 0; i < currentSelectedChest.goldDropAmounts.Count; i++)
				{
					cumDropChance += currentSelectedChest.goldDropAmounts[i].dropChance;
					if (cumDropChance >= randValueToPick)
					{
						// The gold scales with the highest opened level: at level 5, 5^1.3 ≈ 8.10,
						// so the modifier is 1.81 and a 100 gold entry pays 181; at level 0 the
						// modifier is 1.
						float lvlGoldMod = 1 + (Mathf.Pow(PlayerDataHelper.instance.MaxLevelOpened(), GOLD_INCREASE_MOD) / 10);
						
						goldToReward = Mathf.RoundToInt(currentSelectedChest.goldDropAmounts[i].goldAmount * lvlGoldMod);

						rewardSprite = currentSelectedChest.goldDropAmounts[i].rewardSprite;
						break;
					}
				}
				
				
				// If no gold amount entry was reached, nothing is added to the balance and the
				// reward reads "0 CASH!".
				PlayerDataHelper.instance.Gold += goldToReward;
				rewardModel = null;
				rewardName = goldToReward.ToString() + " CASH!";

				PlayerData.instance.StorePlayerData();
				
				break;
			}

			case BoxDrops.CRYSTAL_DROP:
			{
				int crystalsToReward = 1;

				if (PlayerDataHelper.instance.GetVariable("ChestOpened") == 0)
				{
					crystalsToReward = FIRST_TIME_CRYSTALS;
					PlayerDataHelper.instance.SetVariable("ChestOpened", 1);
				}

				PlayerDataHelper.instance.Crystals += crystalsToReward;
				rewardModel = null;
				rewardName = crystalsToReward.ToString() + " CRYSTAL!";
				rewardSprite = crystalSprite;
				
				PlayerData.instance.StorePlayerData();
			
				break;
			}
			case BoxDrops.HAT_DROP:
			{
				Hat hatToReward = PlayerDataHelper.instance.GetRandomHat();
				PlayerDataHelper.instance.UnlockHat(hatToReward);
				
				rewardModel = null;
				rewardName = "NEW HAT!";
				
				PlayerData.instance.StorePlayerData();
				
				rewardSprite = PlayerDataHelper.instance.GetHatSprite(hatToReward.name);
				break;
			}
			case BoxDrops.GUN_UPDATE_DROP:
			{
				Weapon weaponToReward = PlayerDataHelper.instance.GetRandomWeaponUpdate();
				if (weaponToReward != null)
				{
					PlayerDataHelper.instance.UpgradeWeapon(PlayerDataHelper.instance.GetWeaponId(weaponToReward.name));
					rewardModel = null;
					rewardName = weaponToReward.name + " UPGRADE!";
					
					PlayerData.instance.StorePlayerData();
				
					break;
				}
				else
				{
					// When no weapon upgrade is available, the chest falls back to a gold reward
					// with the same out parameters.
					GetReward(BoxDrops.GOLD_DROP, out rewardModel, out rewardName, out rewardSprite);
					break;
				}
			}
			case BoxDrops.HORSE_UPDATE_DROP:
			{
				Vehicle horseToReward = PlayerDataHelper.instance.GetRandomVehicleUpdate();
				if (horseToReward != null)
				{
					PlayerDataHelper.instance.UpgradeVehicle(PlayerDataHelper.instance.GetMountId(horseToReward.name));
					rewardModel = null;
					rewardName = horseToReward.name + " UPGRADE!";
					
					PlayerData.instance.StorePlayerData();
				
					break;
				}
				else
				{
					// When no vehicle upgrade is available, the chest falls back to gold, as in
					// the weapon case.
					GetReward(BoxDrops.GOLD_DROP, out rewardModel, out rewardName, out rewardSprite);
					break;
				}
			}
			default:
			{
				rewardName = string.Empty;
				rewardModel = null;
				break;
			}
		}
	}
}

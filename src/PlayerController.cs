/*
 * Keeps the player's state for one run: gold and crystals collected, kills counted toward the bull
 * power-up, the horseshoe cooldown, and timed bonuses (bull invincibility, double gold, magnet,
 * fast reload, double damage, weapon boost). Awake builds the character from the saved skin, hat
 * and weapon. Update does its work only while the game state is playing: it refreshes the
 * distance, gold and crystal texts when they change, and counts down each active timer, undoing a
 * bonus when its timer expires. SetBonus starts or refreshes a bonus, and NewGame, raised through
 * EventManager, switches active bonuses off again. Movement and shooting are passed on to the
 * sibling PlayerMovement and PlayerShooting components.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

	/// <summary>
	/// The first Awake sets this shared reference, and any later copy destroys its own GameObject.
	/// </summary>
	public static PlayerController instance = null;
	
	public bool alive = true;
	/// <summary>
	/// Gold earned this run. Update adds its whole-number part to the saved total for display, and
	/// NewGame resets it to zero.
	/// </summary>
	public float gold;
	public int crystals;
	public GameObject magnetGO;
	/// <summary>
	/// Multiplies GameController's PlayerSpeed in PlayerSpeedTotal. SetBonus sets it to 2 for the
	/// bull, and it returns to 1 when the bull ends or a new game starts.
	/// </summary>
	public float speedMod = 1;

	public Button bullButton;  // The player can click it to speed up 
	public Image bullFillImage;
    public GameObject invincibleUI;
    public GameObject horseSlider;

	[HideInInspector]
	public CameraFollow cameraShaker;

	private const int BULL_KILL_NEEDED = 20;   //Maximum kills to unlock the power up
	private int bullKillCount;

	public Button horseshoeButton;
	public Image horseshoeFillImage;
	/// <summary>
	/// Seconds left on the horseshoe cooldown. Update counts it down while the button is not
	/// interactable.
	/// </summary>
	private float horseshoeTimer;

    private bool invincible;
    private bool doubleGold;
    private bool magnet;
    private bool fastReload;
	private bool doubleDamage;
	private bool weaponBoost;

	private float invincibleTimer;
	private float doubleGoldTimer;
	private float magnetTimer;
	private float fastReloadTimer;
	private float doubleDamageTimer;
	private float weaponBoostTimer;

    private GameObject doubleGoldUI;
    private GameObject magnetUI;
    private GameObject fastReloadUI;
	private GameObject doubleDamageUI;
	private GameObject weaponBoostUI;

	/// <summary>
	/// Doubled when a DoubleDamage bonus starts and halved when it ends. The doubleDamage flag
	/// stops a second pickup from doubling it again.
	/// </summary>
	private int damageMultiplier = 1;
	private int goldMultiplier = 1;

    /// <summary>
    /// A short grace period kept apart from the bull's invincible flag. Both feed the Invincible
    /// property.
    /// </summary>
    private bool tempInvincible = false;
    private float tempInvincibleTimer;

	//Texts container
	private int currentDistance;
	private int currentGold;
	private int currentCrystals;

    /// <summary>
    /// The body mesh whose first material gets the "_God" shader float switched on and off by the
    /// grace-period methods.
    /// </summary>
    private SkinnedMeshRenderer playerRenderer; 

	private PlayerMovement playerMovement;
	private PlayerShooting playerShooting;

    public bool RollingBack
    {
        get { return playerMovement.rollingBack; }
    }

    public float PlayerPositionX
    {
        get { return playerMovement.PlayerPositionX; }
    }

    public int PlayerPosition
    {
        get
        {
            return Mathf.RoundToInt(playerMovement.PlayerPosition); 
        }
    }

	public float PlayerSpeedTotal
	{
		get
		{
			// For example, a PlayerSpeed of 10 with the bull's speedMod of 2 gives 20.
			return GameController.instance.PlayerSpeed * speedMod;
		}
	}

	public int PlayerDamageMultiplier
	{
		get
		{
			return damageMultiplier;
		}
	}

	public bool Moving
	{
		get
		{
			return playerMovement.Moving;
		}
	}

	public bool Mounted
	{
		get
		{
			return playerMovement.mounted;
		}
	}

    public bool Invincible
    {
        get
        {
            // True during the bull and during any grace period. HitObstacle ignores hits while
            // this is true.
            return (invincible || tempInvincible);
        }
    }

    public bool BullON
    {
        get
        {
            // Reports only the bull, not the shorter grace period.
            return invincible;
        }
    }

    public bool CanShoot
    {
        get
        {
            // Shooting is blocked while the bull runs or whenever the game is not in the playing
            // state.
            bool canShoot = true;
            if (invincible)
                canShoot = false;
            if (GameController.instance.gameState != GameState.STATE_PLAYING)
                canShoot = false;
            return canShoot;
        }
    }

    void OnEnable()
    {
        // Revive grants a 3-second grace period, and NewGame resets the run.
        EventManager.StartListening("Revive", Revive);
        EventManager.StartListening("NewGame", NewGame);
    }

    void OnDisable()
    {
        // Unsubscribes so that a disabled player no longer receives these events.
        EventManager.StopListening("Revive",Revive);
        EventManager.StopListening("NewGame", NewGame);
    }

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		} else
		{
			Destroy(gameObject);	
		}

		//Camera
		cameraShaker = Camera.main.GetComponent<CameraFollow>();

		//Player skin
		GameObject playerModel = Instantiate(PlayerDataHelper.instance.GetCurrentPlayerSkinPrefab());
		// Parenting the model to the player makes it follow the player's transform.
		playerModel.transform.SetParent(transform);

		Transform weaponSlot = playerModel.GetComponent<CharacterSlots>().weaponSlot;
		//Hat
		Transform hatSlot = playerModel.GetComponent<CharacterSlots>().hatSlot;
		// The current hat id goes through CheckIfHatRandom before the prefab lookup. A null prefab
		// means no hat is attached.
		GameObject headWear = PlayerDataHelper.instance.GetHatPrefab(PlayerDataHelper.instance.CheckIfHatRandom(PlayerDataHelper.instance.GetCurrentHatId));
		if(headWear!=null)
        {
			GameObject currentHatPrefab = Instantiate(headWear, hatSlot.position, hatSlot.rotation);
			currentHatPrefab.transform.SetParent(hatSlot);
		}

		//Weapon
		GameObject newWeapon = Instantiate(PlayerDataHelper.instance.GetWeaponPrefab(PlayerDataHelper.instance.GetCurrentWeaponId), weaponSlot.position, weaponSlot.rotation);
		newWeapon.transform.SetParent(weaponSlot);

		playerMovement = GetComponent<PlayerMovement>();
		playerShooting = GetComponent<PlayerShooting>();

        // Picks the first skinned mesh whose grandparent is not the hat slot, so that a hat's mesh
        // is never chosen as the body renderer.
        SkinnedMeshRenderer[] meshes = GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0; i < meshes.Length; i++)
        {
            if (meshes[i].transform.parent.parent != hatSlot)
            {
                playerRenderer = meshes[i];
                break;
            }
        }

        // Pushes the starting values, still zero here, to the UI before the first Update.
        UIController.instance.SetGold(currentGold);
		UIController.instance.SetCrystals(currentCrystals);
    }

    /// <summary>
    /// PlayerInput calls this every playing frame with the button presses for that frame.
    /// </summary>
    public void SetPlayerInput(bool bullAbility, bool horseshoeAbility)
        {
        if (bullAbility)
            ActivateBull();
        if (horseshoeAbility)
            ActivateHorseshoe();
    }

    //---------- Kills divided by 20, add to UI bar. When count is 20, bull speed button ready

    public void AddKill(int count)
	{
		// Kills made while the bull is running do not charge the next bull.
		if (invincible) return;

		bullKillCount += count;

		// The bar drains as kills add up. For example, 5 kills gives 5/20 = 0.25, so the fill is
		// 0.75, and 20 or more kills gives 0.
		bullFillImage.fillAmount = 1-Mathf.Clamp(bullKillCount / (float)BULL_KILL_NEEDED,0,1);

		if (bullKillCount >= BULL_KILL_NEEDED)
		{
			// The count is capped at the threshold, so extra kills don't build up beyond a full
			// charge.
			bullKillCount = BULL_KILL_NEEDED;
			bullButton.interactable = true;
			bullButton.GetComponent<UIPulsate>().enabled=true;
		}
	}

	//Bull, invincibility and super speed
	public void ActivateBull()
	{
		// Does nothing until AddKill has made the button interactable.
		if (!bullButton.interactable) return;
        SetBonus(BonusItemType.SpeedUp);
		bullKillCount=0;
		bullFillImage.fillAmount = 1;
		bullButton.interactable=false;
		bullButton.GetComponent<UIPulsate>().enabled=false;
	}

	//Horseshoe, faster mount
	public void ActivateHorseshoe()
	{
		if (!horseshoeButton.gameObject.activeInHierarchy) return;

		if (!horseshoeButton.interactable) return;

		// The horseshoe needs the button shown and ready, and the player neither mounted nor
		// riding the bull.
		if (playerMovement.mounted || playerMovement.bull.activeInHierarchy) return;

		playerMovement.Mount(true);
		// The cooldown starts at the full HorseShoeTime, and Update counts it down to re-enable
		// the button.
		horseshoeTimer = PlayerDataHelper.instance.HorseShoeTime;
		horseshoeButton.interactable=false;
		horseshoeFillImage.fillAmount=1;

		//Little invincibility
		TempInvincibleOn(2);
	}

	public void MountPlayer()
	{
		if (!playerMovement.mounted)
			playerMovement.ActivateMountTime();
		}

	void Update()
	{
		// Returning here pauses every countdown below while the game is not in the playing state.
		if (GameController.instance.gameState != GameState.STATE_PLAYING) return;

		//Distance
		if (currentDistance!=(int)GameController.instance.Distance)
		{
			currentDistance = (int)GameController.instance.Distance;
			UIController.instance.SetDistance(currentDistance);
		}

		//Gold
		if (currentGold!=PlayerDataHelper.instance.Gold+(int)gold)
		{
			currentGold = PlayerDataHelper.instance.Gold + (int)gold;
			UIController.instance.SetGold(currentGold);
		}
	
		//Crystals
		if (currentCrystals!=PlayerDataHelper.instance.Crystals+crystals)
		{
			currentCrystals = PlayerDataHelper.instance.Crystals + crystals;
			UIController.instance.SetCrystals(currentCrystals);
		}


		//Horseshoe
		if (!horseshoeButton.interactable)
		{
			horseshoeTimer -= Time.deltaTime;
			// For example, with a HorseShoeTime of 10 and 4 seconds left the fill is 0.4, so it
			// empties as the cooldown runs out.
			horseshoeFillImage.fillAmount = Mathf.Clamp(horseshoeTimer / PlayerDataHelper.instance.HorseShoeTime,0,1);
			if (horseshoeTimer<=0)
			{
				horseshoeTimer = 0;
				horseshoeButton.interactable = true;
			}
		}

        //temp invincibility
        if (tempInvincible)
        {
            tempInvincibleTimer -= Time.deltaTime;
            if (tempInvincibleTimer <= 0)
                TempInvincibleOff();
        }

        //invincibility
        if (invincible)
        {
            invincibleTimer -= Time.deltaTime;
            // The bull ends either when its time runs out or as soon as a boss fight is active.
            if (invincibleTimer <= 0 || GameController.instance.BossFightActive)
            {
                // Turning the grace period off and then on again swaps whatever is left of the
                // grace started by SetBonus for a fresh 2 seconds after the bull.
                TempInvincibleOff();
                TempInvincibleOn(2);
                playerMovement.EnableBull(false, false);
                invincible = false;
                speedMod = 1f;
                if (invincibleUI)
                {
                    invincibleUI.SetActive(false);
                    // Shows the horse slider again only when not mounted, matching how SetBonus
                    // hid it.
                    if (!playerMovement.mounted)
                        horseSlider.SetActive(true);
                    cameraShaker.StopShaking();
                }
            }
            else if (invincibleUI != null)
            {
                invincibleUI.GetComponent<Slider>().value = invincibleTimer;
            }
        }

        //gold boost
        if (doubleGold)
        {
            doubleGoldTimer -= Time.deltaTime;
            if (doubleGoldTimer <= 0)
            {
                doubleGold = false;
                // Halving undoes the doubling applied in SetBonus.
                goldMultiplier /= 2;
                doubleGoldUI.SetActive(false);
                // Clearing the reference lets the next pickup take a new slider from the pool.
                doubleGoldUI = null;
            }
            else if (doubleGoldUI != null)
            {
                doubleGoldUI.GetComponent<BonusTimerUI>().bonusSlider.value = doubleGoldTimer;
            }
        }

        //magnet
        if (magnet)
        {
            magnetTimer -= Time.deltaTime;
            if (magnetTimer <= 0)
            {
                magnet = false;
                magnetGO.SetActive(false);
                magnetUI.SetActive(false);
                magnetUI = null;
            }
            else if (magnetUI != null)
            {
                magnetUI.GetComponent<BonusTimerUI>().bonusSlider.value = magnetTimer;
            }
        }

        //fast reload
        if (fastReload)
        {
            fastReloadTimer -= Time.deltaTime;
            if (fastReloadTimer <= 0)
            {
                fastReload = false;
                playerShooting.reloadMod = 1;
                fastReloadUI.SetActive(false);
                fastReloadUI = null;
            }
            else if (fastReloadUI != null)
            {
                fastReloadUI.GetComponent<BonusTimerUI>().bonusSlider.value = fastReloadTimer;
            }
        }

		//double damage
		if (doubleDamage)
		{
			doubleDamageTimer -= Time.deltaTime;
			if (doubleDamageTimer <= 0)
			{
				doubleDamage = false;
				damageMultiplier /= 2;
				doubleDamageUI.SetActive(false);
				doubleDamageUI = null;
			}
			else if (doubleDamageUI != null)
			{
				doubleDamageUI.GetComponent<BonusTimerUI>().bonusSlider.value = doubleDamageTimer;
			}
		}

		//weapon boost
		if (weaponBoost)
		{
			weaponBoostTimer -= Time.deltaTime;
			if (weaponBoostTimer <= 0)
			{
				weaponBoost = false;
				playerShooting.SetWeapon(false);
				weaponBoostUI.SetActive(false);
				weaponBoostUI = null;
			}
			else if (weaponBoostUI != null)
			{
				weaponBoostUI.GetComponent<BonusTimerUI>().bonusSlider.value = weaponBoostTimer;
			}
		}
	}

    public void ResetShootingInput()
    {
        playerShooting.ResetShootingInput();
    }

    public void PlayBossDefeated()
    {
        GetComponent<PlayerSound>().PlayBossDefeated();
    }

    //--------- BONUS ---------//

    public void SetBonus(BonusItemType bonus)
    {
        // Picking up a bonus that is already active resets its timer to the full duration. The
        // multiplier is not doubled again, and the existing slider is kept.
        switch (bonus)
        {

            //INVINCIBILITY SPEED BOOST
            case BonusItemType.SpeedUp:
                if (!playerMovement.mounted)
                    horseSlider.SetActive(false);
                playerMovement.EnableBull(true, false);
                invincible = true;
                invincibleTimer = PlayerDataHelper.instance.GetBonusDuration(BonusItemType.SpeedUp);
                // The grace period is set one second longer than the bull. When the bull ends,
                // Update replaces it with 2 seconds.
                TempInvincibleOn(invincibleTimer + 1);
                speedMod = 2f;
                cameraShaker.StartShaking(invincibleTimer, 0.04f, 1);
                // The slider's maximum is the full duration, so Update's countdown values empty it
                // toward zero.
                invincibleUI.GetComponent<Slider>().maxValue = invincibleTimer;
                invincibleUI.SetActive(true);
                playerShooting.AutoFiring = false;
                break;


            //DOUBLE GOLD
            case BonusItemType.DoubleCoins:
                if (!doubleGold)
                    goldMultiplier *= 2;
                doubleGold = true;
                doubleGoldTimer = PlayerDataHelper.instance.GetBonusDuration(BonusItemType.DoubleCoins);
                if (doubleGoldUI == null)
                    CreateBonusUISlider(ref doubleGoldUI, doubleGoldTimer, BonusItemType.DoubleCoins);
                break;

            //MAGNET
            case BonusItemType.Magnet:
                magnet = true;
                magnetTimer = PlayerDataHelper.instance.GetBonusDuration(BonusItemType.Magnet);
                magnetGO.SetActive(true);
                if (magnetUI == null)
                    CreateBonusUISlider(ref magnetUI, magnetTimer, BonusItemType.Magnet);
                break;

            //FAST RELOAD
            case BonusItemType.FastReload:
                fastReload = true;
                fastReloadTimer = PlayerDataHelper.instance.GetBonusDuration(BonusItemType.FastReload);
                // Halves the reload modifier and calls Reload right after the change.
                playerShooting.reloadMod = 0.5f;
                if (fastReloadUI == null)
                    CreateBonusUISlider(ref fastReloadUI, fastReloadTimer, BonusItemType.FastReload);
                playerShooting.Reload();
                break;

            //CRYSTAL
            case BonusItemType.Crystal:
                // A crystal pickup adds one to this run's crystals and has no timer.
                crystals++;
                break;

			//DOUBLE DAMAGE
			case BonusItemType.DoubleDamage:
				if (!doubleDamage)
					damageMultiplier *= 2;
				doubleDamage = true;
				doubleDamageTimer = PlayerDataHelper.instance.GetBonusDuration(BonusItemType.DoubleDamage);
				if (doubleDamageUI == null)
					CreateBonusUISlider(ref doubleDamageUI, doubleDamageTimer, BonusItemType.DoubleDamage);
				playerShooting.Reload();
				break;

			//WEAPON LEVEL BOOST
			case BonusItemType.WeaponLvlBoost: 
				playerShooting.SetWeapon(true);
				weaponBoost = true;
				weaponBoostTimer = PlayerDataHelper.instance.GetBonusDuration(BonusItemType.WeaponLvlBoost);
				if (weaponBoostUI == null)
					CreateBonusUISlider(ref weaponBoostUI, weaponBoostTimer, BonusItemType.WeaponLvlBoost);
				playerShooting.Reload();
				break;

			//HORSE SHOE
			case BonusItemType.HorseShoe:
				// A horseshoe pickup passes its bonus duration to ReduceMountTime instead of
				// starting a timer here.
				playerMovement.ReduceMountTime(PlayerDataHelper.instance.GetBonusDuration(BonusItemType.HorseShoe));
				break;

			default:
    			break;
    	}	
    }

    /// <summary>
    /// The slider comes from the object pool and is parented to the bonus panel, then set up with
    /// its maximum and bonus type before being activated. The ref parameter stores it in the
    /// caller's UI field.
    /// </summary>
    public void CreateBonusUISlider(ref GameObject bonusUI, float maxValue, BonusItemType bonusItem)
    {
        bonusUI = ObjectPooler.instance.GetPooledObject(UIController.instance.bonusSlider);
        bonusUI.transform.SetParent(UIController.instance.bonusPanel.transform);
        bonusUI.GetComponent<BonusTimerUI>().SetBonusSlider(maxValue,bonusItem);
		bonusUI.SetActive(true);       
    }

    //---------Temp invincibility---------//

    void Revive()
    {
        TempInvincibleOn(3);
    }

    public void TempInvincibleOn(float seconds)
    {
        // Sets the "_God" float on the body's first material to 1 while the grace period lasts.
        // TempInvincibleOff sets it back to 0.
        playerRenderer.materials[0].SetFloat("_God", 1);
        tempInvincible = true;
        tempInvincibleTimer = seconds;
    }

    void TempInvincibleOff()
    {
        playerRenderer.materials[0].SetFloat("_God", 0);
        tempInvincible = false;
    }

 

    /// <summary>
    /// Resets the run when the NewGame event fires. The horseshoe timer is set to 0 with the button
    /// not interactable, so on the first playing frame Update's countdown drops to 0 or below and
    /// makes the button ready again.
    /// </summary>
    public void NewGame()
	{
		gold = 0;
        crystals = 0;

        tempInvincible = false;

        bullKillCount = 0;
        bullFillImage.fillAmount = 1;
		bullButton.GetComponent<UIPulsate>().enabled = false;

		horseshoeTimer = 0;
		bullButton.interactable = false;
		horseshoeButton.interactable = false; 
		// A HorseShoeTime of zero hides the horseshoe button entirely, and ActivateHorseshoe then
		// returns at its visibility check.
		if (PlayerDataHelper.instance.HorseShoeTime == 0)
		{
			horseshoeButton.interactable = false;
			horseshoeButton.gameObject.SetActive(false);
		}

        TempInvincibleOff();

		//Turn off all bonus items

		if (invincible)
		{
            invincible = false;
            speedMod = 1;
            magnetGO.SetActive(false);
			if (invincibleUI)
            {
                invincibleUI.SetActive(false);
            }
            cameraShaker.StopShaking();
        }

		// Each active bonus is undone the same way its expiry in Update undoes it, which brings
		// the multipliers back to their base values.
		if (doubleGold)
		{
			doubleGold = false;
			goldMultiplier /= 2;
			if (doubleGoldUI)
			{
				doubleGoldUI.SetActive(false);
				doubleGoldUI = null;
			}
		}

		if (magnet)
		{
			magnet = false;
			magnetGO.SetActive(false);
			if (magnetUI)
			{
				magnetUI.SetActive(false);
				magnetUI = null;
			}
		}

		if (fastReload)
		{
			fastReload = false;
			playerShooting.reloadMod = 1;
			if (fastReloadUI)
			{
				fastReloadUI.SetActive(false);
				fastReloadUI = null;
			}
		}

		if (doubleDamage)
		{
			doubleDamage = false;
			damageMultiplier /= 2;
			if (doubleDamageUI)
			{
				doubleDamageUI.SetActive(false);
				doubleDamageUI = null;
			}
		}

		if (weaponBoost)
		{
			weaponBoost = false;
			playerShooting.SetWeapon(false);
			if (weaponBoostUI)
			{
				weaponBoostUI.SetActive(false);
				weaponBoostUI = null;
			}
		}
	}
	//---------------------Add Coins-------------------
	public void AddGold(int number,bool withMultipliers = true)
	{
        if (withMultipliers)
        {
            // For example, 5 coins with double gold (2) and a GameController multiplier of 3 add
            // 30.
            gold += number * goldMultiplier * GameController.instance.GoldMultiplier;
        }
        else
        {
            // Without multipliers the raw amount is added.
            gold += number;
        }
    }

	public void AddCrystals(int number)
	{
		crystals+=number;
	}
  

	//---------------Obstacle hit proccess------
	public void HitObstacle(DeathAnimation deathAnimation)
	{
		// Obstacles have no effect while Moving is true or the player is invincible.
		if (Moving || Invincible) return;

		playerMovement.Hit(deathAnimation, ObstacleType.Bot);
	}

	//Stand the player after loosing 
    public void Stand()
    {
        playerMovement.Stand();
    }

	public void Land()
	{
		playerMovement.Land();
	}
}

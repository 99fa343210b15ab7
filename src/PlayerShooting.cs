/*this code is what makes the player shoot*/using UnityEngine;

public class PlayerShooting : MonoBehaviour {
	//prefabs
	public GameObject bullet; //projectile prefab
		
	Animator anim; //down to control the animation in the mid body animation layer
	ParticleSystem particle; //the weapon shooting effect, if any
	PlayerSound playerSound;
	
	bool shooting = false; //has shoot input been given
	bool shootReady = true; //has the shoot timer ran through
	bool autoFiring = false; //if we are holding the fire button and shooting repeatedly
	bool reloading = false; //if we are reloading

	float shootTimer = 0f; //the current timer for firing
	int ammoLeft; //current ammunition before reloading
	int ammoTotal; //how much ammo we have in total with this upgrade
	float shootSpeed; //how long before each bullet can be fired
	float reloadSpeed; //how long it takes to reload
	float reloadTimer = 0f; //to know how long we've been reloaded for
	int shotDamage; //the base damage we are shooting with the current upgrade

	public float reloadMod = 1f; //multiplicator for reaload time after upgrades

	public float bulletSpeed = 5000f;
	public int shotgunSpread = 200;
	[Range(0,1)] //to tweak strenght of the multi-target bullets
	public float pistolSecondHitModDamage = 0.7f;
	[Range(0,1)]
	public float shotgunSideDamage = 0.7f;
	[Range(0,1)]
	public float explosiveModDamage = 0.7f;

	public float MoveScale {
		get { return 1.5f; }
	}

	public bool AutoFiring {
		get { return autoFiring; }
		set { autoFiring = value; }
	}

	int ShotDamage {
		get { return shotDamage * PlayerController.instance.PlayerDamageMultiplier; }
	}
		
	Vector3 bulletPosMod = new Vector3(0f, 0.5f, 0.4f); //position for generating bullets (small modification for bullets not to collide sometimes)

	void OnEnable() {
		EventManager.StartListening ("NewGame", NewGame);
	}
	
	void OnDisable() {
		EventManager.StopListening ("NewGame", NewGame);
	}
	
	void Awake() {
		anim = GetComponentInChildren<Animator>();
		playerSound = GetComponent<PlayerSound>();
		particle = GetComponentInChildren<CharacterSlots>().weaponSlot.GetComponentInChildren<ParticleSystem>();
		SetWeapon();
		// Filled after SetWeapon, so the magazine starts full.
		ammoLeft = ammoTotal;
	}

	public void ResetShootingInput() {
		shooting = false;
		autoFiring = false;
	}
			
	/*----- CONTROL METHODS ------*/
	public void SetShootingInput(bool shoot) {
		if(PlayerController.instance.BullON) return;

		// Once shooting is true, further calls are ignored, so a release cannot cancel a pending
		// shot; it clears only after firing. The bull blocks all input.
		if(shooting == false && ammoLeft > 0) {
			shooting = shoot;
		}
	}
	
	public void SetWeapon(bool maxLvl = false) {
		// maxLvl uses level 5 stats instead of the saved weapon level.
		int currentLevel = 5;
		if(!maxLvl)
			currentLevel = PlayerDataHelper.instance.GetCurrentWeapon.level;
		ammoTotal = PlayerDataHelper.instance.GetWeaponTotalAmmo(currentLevel);
		shootSpeed = PlayerDataHelper.instance.GetWeaponTotalSpeed(currentLevel);
		reloadSpeed = PlayerDataHelper.instance.GetWeaponTotalReload(currentLevel);
		shotDamage = PlayerDataHelper.instance.GetWeaponTotalDamage(currentLevel);
		UIController.instance.shootSlider.maxValue = shootSpeed;
		// Keeps the magazine within a smaller total after a weapon change.
		if(ammoLeft > ammoTotal) //in case ammo changed after a reduction of total ammo
			ammoLeft = ammoTotal;
		UIController.instance.UpdateAmmo(ammoLeft, ammoTotal, false);
	}
	
	/*------ NEW GAME -------*/
	public void NewGame() {
		ammoLeft = ammoTotal;
		autoFiring = false;
		UIController.instance.UpdateAmmo(ammoLeft, ammoTotal, false);
	}
	
	void Update () {
		GameState gameState = GameController.instance.gameState;
		if (gameState != GameState.STATE_PLAYING) //to avoid shooting when the game is not in play mode
			return;
		
		/*----- SHOOT TIMER ------*/
		if(shootReady == false) {
			UIController.instance.shootSlider.gameObject.SetActive(true);
			// The slider is set before the increment, so it shows the previous frame's time.
			UIController.instance.shootSlider.value = shootTimer;
			shootTimer += Time.deltaTime;
			if(shootTimer >= shootSpeed) {
				shootReady = true;
				UIController.instance.shootSlider.gameObject.SetActive(false);
			}
		}
		
		/*------ FIRE -------*/
		if((shooting && ammoLeft > 0 && shootReady) || (autoFiring && shootReady)) { //check for input or for bullets in mag or for canShoot
			if(PlayerController.instance.CanShoot) {
				// A new press while auto-firing stops the auto-fire and uses up the press without
				// shooting.
				if(autoFiring && shooting) { //cannot refire automatic while already firing...
					autoFiring = false;
					shooting = false;
					return;
				}
				
				//stop reloading
				reloading = false;
				reloadTimer = 0f;
				
				//no shooting achievement
				if(!GameController.instance.BossFight)
					PlayerDataHelper.instance.GroupAchievSet(AchievementController.NOSHOOTING_RUN, 0);
				
				//set bullet position
				//direction
				Vector3 add = new Vector3(Random.Range(0.0f, 0.1f), Random.Range(0.0f, 0.1f), 0.0f); //random variation in both directions
				switch(PlayerDataHelper.instance.GetCurrentWeaponType) {
				case WeaponType.WEAPON_PISTOL:
					//increment achievement
					PlayerDataHelper.instance.GroupAchievIncrement(AchievementController.PISTOL_SHOOT, 1);
					//create bullet position					
					GameObject g1 = ObjectPooler.instance.GetPooledObject(bullet);
					g1.transform.position = transform.position + bulletPosMod + add;
					g1.transform.rotation = Quaternion.identity;
					g1.SetActive (true);		
					Bullet b1 = g1.GetComponent<Bullet>();
					// Bullets are given a z limit 50 units ahead of the player.
					b1.SetBullet(new Vector3(0f, 0f, bulletSpeed), Vector3.zero, ShotDamage, transform.position.z + 50, true, false, true, pistolSecondHitModDamage);
					break;
				case WeaponType.WEAPON_SHOTGUN:
					//increment achievement
					PlayerDataHelper.instance.GroupAchievIncrement(AchievementController.SHOTGUN_SHOOT, 1);
					//create bullet position
					GameObject g2c = ObjectPooler.instance.GetPooledObject(bullet);
					g2c.transform.position = transform.position + bulletPosMod + add;
					g2c.transform.rotation = Quaternion.identity;
					g2c.SetActive (true);
					//central straight bullet
					Bullet b2c = g2c.GetComponent<Bullet>();
					b2c.SetBullet(new Vector3(0f, 0f, bulletSpeed), Vector3.zero, ShotDamage, transform.position.z + 50, true, false, false, 1f);
					//side spread bullets
					GameObject g2r = ObjectPooler.instance.GetPooledObject(bullet);
					g2r.transform.position = transform.position + bulletPosMod + add;
					g2r.transform.rotation = Quaternion.identity;
					g2r.SetActive (true);
					Bullet b2r = g2r.GetComponent<Bullet>();
					// Side pellets use rounded reduced damage, for example 10 × 0.7 = 7. All three
					// pellets together cost one ammo.
					b2r.SetBullet(new Vector3(shotgunSpread, 0f, bulletSpeed), Vector3.zero, Mathf.RoundToInt(ShotDamage * shotgunSideDamage), transform.position.z + 50, true, false, false, 1f);
					GameObject g2l = ObjectPooler.instance.GetPooledObject(bullet);
					g2l.transform.position = transform.position + bulletPosMod + add;
					g2l.transform.rotation = Quaternion.identity;
					g2l.SetActive (true);
					Bullet b2l = g2l.GetComponent<Bullet>();
					b2l.SetBullet(new Vector3(-shotgunSpread, 0f, bulletSpeed), Vector3.zero, Mathf.RoundToInt(ShotDamage * shotgunSideDamage), transform.position.z + 50, true, false, false, 1f);
					break;
				case WeaponType.WEAPON_MACHINEGUN:
					//increment achievement
					PlayerDataHelper.instance.GroupAchievIncrement(AchievementController.MACHINEGUN_SHOOT, 1);
					//create bullet position					
					GameObject g3 = ObjectPooler.instance.GetPooledObject(bullet);
					g3.transform.position = transform.position + bulletPosMod + add;
					g3.transform.rotation = Quaternion.identity;
					g3.SetActive (true);					
					Bullet b3 = g3.GetComponent<Bullet>();
					b3.SetBullet(new Vector3(0f, 0f, bulletSpeed), Vector3.zero, ShotDamage, transform.position.z + 50, true, false, false, 1f);
					// Keeps the machine gun firing once per cooldown until the ammo runs out or
					// fire is pressed again.
					autoFiring = true;
					break;
				case WeaponType.WEAPON_EXPLOSIVE:
					//increment achievement
					PlayerDataHelper.instance.GroupAchievIncrement(AchievementController.ROCKET_SHOOT, 1);
					//create bullet position					
					GameObject g4 = ObjectPooler.instance.GetPooledObject(bullet);
					g4.transform.position = transform.position + bulletPosMod + add;
					g4.transform.rotation = Quaternion.identity;
					g4.SetActive (true);
					Bullet b4 = g4.GetComponent<Bullet>();
					b4.SetBullet(new Vector3(0f, 0f, bulletSpeed), Vector3.zero, ShotDamage, transform.position.z + 50, true, true, false, explosiveModDamage);
					break;
				}
				
				//weapon light
				if(particle != null) particle.Play();
				//shoot animations
				anim.SetTrigger("Shoot");
				//shot sound
				playerSound.PlayGunshot();
				//reload and timer
				ammoLeft--;
				UIController.instance.UpdateAmmo(ammoLeft, ammoTotal, false);
				shootTimer = 0f;
				shootReady = false;
                //stop auto-fire if we are out of ammo
				if (ammoLeft <= 0 && autoFiring == true) {
                    autoFiring = false;
                }
				//reset input
				shooting = false;
			}
		}
		
		/*----- RELOADING ------*/
		if(reloading) {
			//we are reloading...
			reloadTimer += Time.deltaTime;
			UIController.instance.UpdateReloadSlider(reloadTimer, reloadSpeed * reloadMod);
			if(reloadTimer >= reloadSpeed * reloadMod) {
				Reload ();
			}
		}
		//start the countdown to reload, once the bullet has been shot
		if(shootReady && !reloading && ammoLeft < ammoTotal) {
			//we might have a bullet ready, lets reload...
			reloading = true;
			reloadTimer = 0f;
			UIController.instance.UpdateAmmo(ammoLeft, ammoTotal, true); //update with texts
		}
		/*-----------------*/
	}

	//the reloading function, reloads bullets to max...
	public void Reload() {
		// Without this, a full magazine would still count a reload achievement and play the sound.
		if(ammoLeft == ammoTotal) { reloading = false; return; } //avoid reloading to max if already there... might happen by avoiding auto-reload to happen automatically when arrives to the top...
		PlayerDataHelper.instance.GroupAchievIncrement(AchievementController.RELOAD, 1);
		ammoLeft = ammoTotal;
		reloading = false;
		playerSound.PlayReload();
		//show bullets refilled
		UIController.instance.UpdateAmmo(ammoLeft, ammoTotal, false);
	}	
}

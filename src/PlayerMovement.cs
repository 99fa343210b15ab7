/*this code is what makes the player move and interact with the enviroment (also lots of spagetti lol)*/
using UnityEngine;

public class PlayerMovement : MonoBehaviour { //principal script that a lot of others are referencing	

	public GameObject mount; //prefab to intantiate when mounting
	public GameObject coins; //prefab that stores the different coins
	public GameObject bull;
	public GameObject bullDustParticle;
	ParticleSystem bullDust; //dust effect instance for the bull
	GameObject starsParticle; //stars shown after hitting something

	PlayerSound playerSound;

	public const float JUMP_FORCE = 8f;
	const float MOVING_TIME_TOTAL = 0.15f; //time it takes to switch position
    const float JUMP_DELAY = 0.05f; //how much time we can't jump when we first land

    const float HORSE_DISABLE_DELAY = 5f; // delay to disable the dead horse
    const float STAND_DELAY = 0.6f; // delay to stand after sliding	
    const float STARS_DISABLE_DELAY = 2f; //hard the stars of hitting something appear	
    const float ROLL_BACK_TIME = 1.2f; //how much time it takes to roll back in the tutorial

    Rigidbody rig;
	Animator anim;
	Animator horseAnim;
	GameObject horse;		

	int position; //their current position on the scrolling path
	Vector3 speed; //how fast we are going	
	float movingTimer = 0f; //how long we've been moving sideways for
	Vector3 origin; //where we were before
	Vector3 destination; //where we wanted to move to
	Vector3 pauseVelocity = Vector3.zero; //store it while pausing
	
	float mountTime = 30f; //how long to keep the mount until it dies
	public bool mounted = false; //have we mounted the horse	
	bool massiveJump = false; //did we do a massive jump	
	float mountTimer = 0f; //how long have we been mounted for
	
	bool jumped = false; //have we jumped
	bool down = false; //are we going down
	bool recentlyHit = false; //have we been recently hit to avoid multiple hits	
	int unhitTime = 15; //how many obstacles to dodge to be able to hit again
	int oldPosition; //position before switching lanes	
	bool moving = false; //are we currently moving away from a lane	
	bool canJump = true; //can we jump

	DeathAnimation lastHitObstacle = DeathAnimation.None; //killed by which obstacle	
	int horizontal = 0; //for input control of lane switching and gamepads
	int vertical = 0; //for input control of jumping / going down	

	[HideInInspector]
	public bool rollingBack = false; //to know we are rolling back from a miss-jump in the tutorial
	float rollbackTimer = 0f; //how long have we been rolling back for	

	float canJumpTimer = 0f; 
	bool canJumpTimerActive = false; //use the timer above	
	float unhitTimer = 0f;	
	float disableHorseTimer = 0f;	
	bool disableHorseTimerActive = false; //use the timer above	
	float standTimer;	
	float disableStarsTimer;	
	int justJumped; //to know we just jumped and avoid instant bounce of jump, because of the way we do velocity calc	

	//common properties 
	public float MoveScale {
		get { return 1.5f; }
	}

	public float PlayerPositionX {
		// Lanes are -1, 0 and 1, giving x = -1.5, 0 and 1.5.
		get { return position * MoveScale; }
	}

	public float PlayerPosition {
		get { return position; }
	}
	
	public bool Moving {
		get { return moving; }
	}

	// runs once at the start of the script /////////////
	void Awake () {		
		playerSound = GetComponent<PlayerSound>();
		rig = GetComponent<Rigidbody> (); //cache
		speed = Vector3.zero;
		anim = GetComponentInChildren<Animator>();
        //instantiate and match the player's model with the current mount
        horse = Instantiate(PlayerDataHelper.instance.GetMountPrefab(PlayerDataHelper.instance.GetCurrentVehicleId), transform.position, transform.rotation);
		horse.transform.SetParent(transform);
        // match the player's model with the current weapon
        anim.SetFloat ("WeaponID", PlayerDataHelper.instance.GetCurrentWeaponId);

		try {
			// The stars object is the parent of the first child ParticleSystem. If there is none,
			// the exception is caught and starsParticle stays null.
			starsParticle = GetComponentInChildren<ParticleSystem>().transform.parent.gameObject;
		} catch {
			Debug.LogError("No ParticleSystem on Player object!");
		}
	}

	void OnEnable() { //set up event listeners
		EventManager.StartListening ("Pause", Pause);
		EventManager.StartListening ("UnPause", UnPause);
		EventManager.StartListening ("Revive", Revive);
		EventManager.StartListening ("NewGame", NewGame);
	}

	void OnDisable() { //turn off event listeners
		EventManager.StopListening ("Pause", Pause);
		EventManager.StopListening ("UnPause", UnPause);
		EventManager.StopListening ("Revive", Revive);
		EventManager.StopListening ("NewGame", NewGame);
	}

	void Pause() {
		anim.speed = 0f;
		rig.useGravity = false;
        pauseVelocity = rig.velocity;
		rig.velocity = Vector3.zero; //stop moving
	}

	/// <summary>
	/// anim.speed is not restored here; FixedUpdate sets it again on every physics step while
	/// playing.
	/// </summary>
	void UnPause() {
		rig.useGravity = true;
		rig.velocity = pauseVelocity;
	}

	//when the player is on top of the mount and shooting, we need to take out some seconds from the total respawn time
	public void ReduceMountTime(float time) { //substract some time to spawn again
		// Adding time brings the next mount sooner.
		mountTimer += time;
	}

	public void ActivateMountTime() { //when bull gets off player can spawn chopper again
		// Makes the next Update mount, unless the bull is active.
		mountTimer = mountTime;
	}

	public void EnableBull(bool enable, bool startGame = false) { //enable/disable bull		
		// The dust effect is created once, on the first call, and then reused.
		if(bullDust == null) {
			GameObject d = Instantiate(bullDustParticle, transform.position + Vector3.up * 0.7f, transform.rotation);
			d.transform.SetParent(transform);
			bullDust = d.GetComponent<ParticleSystem>();
			bullDust.Stop();
		}

		bull.SetActive(enable); //switch object active state

		// Dust plays on both enabling and disabling, except at game start.
		if(startGame == false)
			bullDust.Play();

		anim.SetBool ("Bull", enable); //toggle my model's animation
		if(enable) {
			// Rider switches to the mounted pose so it matches the bull ride.
			if(!mounted) //set player to fall
				anim.SetBool("Mount", true);
			horse.SetActive(false); //disable mount model			
			horseAnim = bull.GetComponent<Animator>();
			anim.Play("BullRide", -1, 0.0f);
			horseAnim.Play("MountRun", -1, 0.0f);
			// CanJump does not restore jumping while the bull is active.
			canJump = false;
			playerSound.PlayAppearSound(PlayerMountState.BULL);
			playerSound.PlayRunSound(PlayerMountState.BULL);
			// Reset shooting
			PlayerController.instance.ResetShootingInput();
		}
		else { //toggle back to normal state
			canJump = true;
			vertical = 0;
			if(mounted) {
				horse.SetActive(true); //activate mount model
				horseAnim = horse.GetComponent<Animator>(); //reference it
				playerSound.PlayRunSound(PlayerMountState.HORSE);
			}
			else {
				anim.SetBool("Mount", false); //reset player to not mounted
				playerSound.PlayRunSound(PlayerMountState.UNMOUNTED);
			}
		}
	}

	//what to do when landing on the ground
	public void Land() {		
		// justJumped is above 0 for two physics steps after Jump.
		if(justJumped > 0) //just jumped, no need to land yet
			return;		
		  
		CameraFollow.instance.followingY = false; //stop the camera from following us anymore
		jumped = false; //stop our jumping state
		massiveJump = false;
		//disable jumping for a little while
		canJump = false;
		// Jumping stays blocked for 0.05 s after landing.
		canJumpTimer = JUMP_DELAY;
		canJumpTimerActive = true;
	}

	void CanJump() {
		if(!bull.activeInHierarchy) //disable jumping with the bull
			canJump = true;		
		canJumpTimerActive = false;
	}

	// stand up after sliding
	public void Stand() {
		down = false;
	}

	void RecentlyHit() {
		recentlyHit = true; //set the recently hit state
		unhitTimer = unhitTime; //pass the number of obstacles to cross
	}

	void RecentlyUnHit() {
		recentlyHit = false; //turn off the hit state
	}

	//what to do when we get or reset the mount
	public void Mount(bool keepTimer) {		
		// Stops a pending disable, which would otherwise hide the horse that was just remounted.
		disableHorseTimerActive = false; //if disabling, stop it now
		// -1 hides the timer.
		UIController.instance.SetMountTimer(-1f, 0f); //hide timer
		
		horse.transform.SetParent (transform); //parent to us
		horse.transform.position = transform.position; //re-center at the player
		
		horse.SetActive (true);
		horseAnim = horse.GetComponent<Animator>();
		anim.SetBool ("Mount", true);
		
		anim.Play("Mount", -1, 0.0f); //player animations
		horseAnim.Play("Mount", -1, 0.0f);
		
		mounted = true; //set us mounted
		if(!keepTimer) //if not specified not to, reset the mounting timer
			mountTimer = 0f;
		playerSound.PlayAppearSound(PlayerMountState.HORSE);
		playerSound.PlayRunSound(PlayerMountState.HORSE);
	}

	//what to do when we lose the mount
	void UnMount() {
		anim.SetBool ("Mount", false); //player animation
		horseAnim.SetTrigger("Dead"); //horse death animation
		disableHorseTimer = HORSE_DISABLE_DELAY;
		disableHorseTimerActive = true;
		// Unparented so the dead horse stays behind as the player runs on. Mount re-parents it and
		// re-centres it.
		horse.transform.SetParent(null); //unparent from us
		mounted = false; //unset mounted state
		// After the first loss, the 30 s default is replaced by the vehicle's respawn time at
		// level 0.
		mountTime = PlayerDataHelper.instance.GetVehicleRespawn(PlayerDataHelper.instance.GetCurrentVehicleId, 0); //reset the timer
		PlayerController.instance.TempInvincibleOn(2f); // grants us temp invincibility until the hide goes away
		playerSound.PlayRunSound(PlayerMountState.UNMOUNTED);
	}

	void DisableHorse() {
		horse.SetActive(false);
		disableHorseTimerActive = false;
	}
				
	//to control when we get input
	public void SetMovementInput(int hor, int vert) {
		horizontal = hor;
		// Non-gamepad input never overwrites a pending vertical with 0, so a jump press that can't
		// happen yet stays queued. It fires as soon as canJump returns. For a gamepad, a value is
		// only taken when the current state allows that move.
		if((vert != 0 && !PlayerInput.gamepadInput) //if desktop or touch input, no need to worry
			||  //or if gamepad, only when the current state allows it
			(PlayerInput.gamepadInput && 
				(
					(vert == 1 && down && !jumped) || //can jump while sliding
					(vert == -1 && jumped && !down)	|| //can slide while jumping
					(!jumped && !down && canJump) //on the ground, so we can jump or slide...
				)
			)
		)
			vertical = vert;
	}
				
	//jump function
	public void Jump(bool cameraFollow) {
		if(jumped == false) {			
			rig.AddForce (Vector3.up * JUMP_FORCE, ForceMode.Impulse);
			// Land is ignored for the next two FixedUpdate steps, so the ground contact still
			// reported at take-off cannot end the jump at once.
			justJumped = 2;
			//increment jump achievement
			PlayerDataHelper.instance.GroupAchievIncrement(AchievementController.SIMPLE_JUMP, 1);			
			//set to not down
			down = false;
			//trigger jump animation
			jumped = true;
			// The integer overload gives 0, 1 or 2 (the upper bound is excluded).
			anim.SetFloat("JumpAnim", Random.Range(0,3));
			anim.SetTrigger("Jump");
			if(mounted) horseAnim.SetTrigger("Jump");
			//follow camera in Y axis for jump
			if(cameraFollow) CameraFollow.instance.followingY = true;
			//trigger jump sound
			if(mounted)
				playerSound.PlayJumpSound(PlayerMountState.HORSE);
			else 
				playerSound.PlayJumpSound(PlayerMountState.UNMOUNTED);
		}		
	}

	//Big jump for exits and movement to dig zone
	public void MassiveJump() {
		anim.SetTrigger ("Jump"); //always triggers animation
		if(mounted) horseAnim.SetTrigger("Jump");
		rig.velocity = Vector3.zero; //stop the character
		rig.AddForce (Vector3.up * JUMP_FORCE * 3, ForceMode.VelocityChange); //jump more
		CameraFollow.instance.followingY = true;
		massiveJump = true;

		//draw trajectory
		Vector3 origin = transform.position;
		origin.x = PlayerPositionX;
		// The impulse above only takes effect in the next physics step, so the upward velocity is
		// added by hand. The forward speed, bull included, is per 0.02 s as FixedUpdate moves it,
		// and 1/0.02 turns it into per second (×50).
		Vector3 vel = rig.velocity + Vector3.up * JUMP_FORCE * 3 + new Vector3(0,0, PlayerController.instance.PlayerSpeedTotal * (1/0.02f));
		ObjectPooler.instance.DrawTrajectory(coins, origin, vel, 0.1f, 0.8f, false);

		//trigger jump sound
		if(mounted)
			playerSound.PlayJumpSound(PlayerMountState.HORSE);
		else 
			playerSound.PlayJumpSound(PlayerMountState.UNMOUNTED);
    }
	
	//collisions
	void OnCollisionEnter(Collision collision) {
		int groundLayer = LayerMask.NameToLayer ("Ground"); //layer of the terrain object
		if (collision.gameObject.layer == groundLayer) { //terrain - land on dirt
			if(jumped || massiveJump) Land(); //we have landed back on the ground			
		}
	}
		
	void Update () {
		GameState gameState = GameController.instance.gameState;
		if (gameState != GameState.STATE_PLAYING) //to avoid input when the game is not in play mode
			return;

		/*----- INPUT --------*/

        //jump
        if (vertical == 1 && !jumped && !massiveJump && canJump) {
			Jump(false);
			vertical = 0;
		}
		//go down
		if (vertical == -1 && !down && !massiveJump) {
			// The downward impulse also pulls the player out of a jump early.
			down = true;
			rig.AddForce(Vector3.down*JUMP_FORCE, ForceMode.Impulse);			
			standTimer = STAND_DELAY;
			anim.SetFloat("SlideAnim", Random.Range(0,2));
			anim.SetTrigger("Down");
			if(mounted && !bull.activeInHierarchy) { //dont do the slide anim when bull
				horseAnim.SetTrigger("Down");
			}
			vertical = 0;
			if(mounted) {
				playerSound.PlayDownSound(PlayerMountState.HORSE);
			}
			else {
				playerSound.PlayDownSound(PlayerMountState.UNMOUNTED);
			}
		}
		
		//left
		if (horizontal == -1) {
			if(position != -1) {
				// With a gamepad, a new switch waits until the current one ends. Touch and desktop
				// input may restart a switch from wherever the body is.
				if(!moving || !PlayerInput.gamepadInput) {
					origin = rig.position; //set origin to move from			
					destination = origin; //set target
					oldPosition = position;
					position--;					
					destination.x = position * MoveScale;					
					movingTimer = 0.0f;
					moving = true; //flag movement
					anim.SetTrigger("Left"); //animation
					if(mounted || bull.activeInHierarchy) horseAnim.SetTrigger("Left");
				}
			}
			else { //left side bump
				if(!moving || !PlayerInput.gamepadInput) {
					Debug.Log("LEFT");
					anim.SetTrigger("HitLeft");
					if(mounted) {
						horseAnim.SetTrigger("HitLeft");
					}
					destination = rig.position;
					origin = rig.position;
					origin.x -= 0.5f; //offset to the sides a little
					rig.position = origin;
					// 3 is past MOVING_TIME_TOTAL, so the next FixedUpdate clamps the lerp to
					// destination and clears moving. The 0.5 bump offset lasts one physics step.
					movingTimer = 3f; //offset time until going back to place
					moving = true;
				}
			}
		}
		
		//right
		if (horizontal == 1) {
			if(position != 1) {
				if(!moving || !PlayerInput.gamepadInput) {
					origin = rig.position;
					destination = origin;
					oldPosition = position;

					position++;					
					destination.x = position * MoveScale;

					movingTimer = 0.0f;
					moving = true;
					anim.SetTrigger("Right");
					if(mounted || bull.activeInHierarchy) horseAnim.SetTrigger("Right");
				}
			}
			else { //right side bump
				if(!moving || !PlayerInput.gamepadInput) {
					anim.SetTrigger ("HitRight");
					if(mounted) {
						horseAnim.SetTrigger ("HitRight");
					}
					destination = rig.position;
					origin = rig.position;
					origin.x += 0.5f; //offset to the sides a little
					rig.position = origin;
					movingTimer = 3f; //offset time until going back to place
					moving = true;
				}
			}
		}

		// Horizontal input is used up every frame, so one press moves at most one lane.
		horizontal = 0;

		//count timer to allow jumping after deadzone
		if(canJumpTimerActive) {
			canJumpTimer -= Time.deltaTime;
			if(canJumpTimer <= 0) CanJump();
		}

		//count timer to be able to hit again
		if(recentlyHit) {
			// Counts down in seconds of Update time. With unhitTime at 15, the mid-move hit grace
			// lasts 15 s.
			unhitTimer -= Time.deltaTime;
			if(unhitTimer <= 0) RecentlyUnHit();
		}

		//disable horse / activate after death
		if(disableHorseTimerActive) {
			disableHorseTimer -= Time.deltaTime;
			if(disableHorseTimer <= 0) DisableHorse();
		}	
			
		//return from sliding
		if(down) {
			standTimer -= Time.deltaTime;
			if(standTimer <= 0f)
				Stand ();
		}		
		
		//turn off stars after a while
		if (starsParticle && starsParticle.activeInHierarchy) {
			disableStarsTimer -= Time.deltaTime;
			if (disableStarsTimer <= 0f)
				DisableStars ();
		}
				
		/*----- MOUNT --------*/
		if(mounted == false) { //count time until we are ready to mount again		
			// The countdown keeps running during the boss fight; only the UI timer is hidden.
			if(PlayerController.instance.BullON == false) //not in boss fight
				UIController.instance.SetMountTimer(mountTimer, mountTime); //so we dont see 2 timers at the same time			

			mountTimer += Time.deltaTime;
			
            //mount!
            if (mountTimer >= mountTime && !bull.activeInHierarchy) {
                Mount(false);
            }
		}
	}
	
	void FixedUpdate() {
		GameState gameState = GameController.instance.gameState;
		if (gameState != GameState.STATE_PLAYING) //to avoid FIXED movement when the game is not in play mode
			return;

		if(justJumped > 0) justJumped--;
		
		Vector3 newPos = rig.position;
		//move player to position
		if(rollingBack == false) {
			if(moving) {
				movingTimer += Time.fixedDeltaTime;
				//respect current height
				origin.z = rig.position.z;
				origin.y = rig.position.y;
				destination.z = rig.position.z;
				destination.y = rig.position.y;
				//lerp between points
				newPos = Vector3.Lerp(origin, destination, Mathf.Clamp01(movingTimer/MOVING_TIME_TOTAL) );
				if(movingTimer >= MOVING_TIME_TOTAL) //allow to change movement
					moving = false;
			}
			else {
				// When not switching, x is pinned to the lane centre.
				newPos.x = PlayerPositionX;
			}			
			//add player speed
			speed.z = GameController.instance.PlayerSpeed;
			// Movement is scaled so PlayerSpeed means distance per 0.02 s physics step. At a
			// fixedDeltaTime of 0.01 each step moves half as far, so speed per second stays the
			// same.
			newPos += speed * PlayerController.instance.speedMod * (Time.fixedDeltaTime / 0.02f);
			//add to distance ran			
			if(PlayerDataHelper.instance.TutorialDone && !GameController.instance.BossFightActive)
				GameController.instance.AddDistance(speed.z * PlayerController.instance.speedMod * (Time.fixedDeltaTime / 0.02f));
			//move player				
			rig.MovePosition( newPos );
			//change animation speed with player speed
			anim.speed = 1 + speed.z;		
			if(mounted) horseAnim.speed = 1 + speed.z;	
		}
		else { //rolling back
			// Two units behind the checkpoint on z.
			Vector3 destination = TutorialController.instance.lastCheckpoint + Vector3.back*2;
			destination.y = rig.position.y; //avoid changing y axis
			rollbackTimer += Time.fixedDeltaTime;
			// Lerps from the current position each step with a growing t, so the body eases toward
			// the target and reaches it at t = 1 after 1.2 s.
			newPos = Vector3.Lerp(newPos, destination, Mathf.Clamp01(rollbackTimer/ROLL_BACK_TIME));
			rig.MovePosition(newPos);
			if(rollbackTimer >= ROLL_BACK_TIME) {
				rollingBack = false; //game over, roll back to checkpoint, resume game
				// Lane is rebuilt from x after the rollback. For example, x = 1.4 gives
				// RoundToInt(1.4 / 1.5) = 1.
				position = Mathf.RoundToInt(newPos.x / MoveScale);
			}
		}
	}

	public bool CheckObstacleHit(bool jumpingObstacle, bool dodgingObstacle, bool notJumpingObstacle) {
		// Returns true on a hit. With both jump and dodge flags set, jumping or sliding is enough
		// to pass. With only one flag set, that move is required. With no flags at all, it always
		// hits. notJumpingObstacle hits only a player who has jumped.
		if(
	    //hit jumpingObstacle clause
		(jumpingObstacle && !jumped && 
		 	(  //have to be sliding to be safe if both skilled 
			 !dodgingObstacle || (dodgingObstacle && !down) 
			)
		) 
	    // OR  //hit dodgingObstacle clause
		|| (dodgingObstacle && !down && 
			( //have to be jumping to be safe if both skilled
			 !jumpingObstacle || (jumpingObstacle && !jumped)
			)
		) 
		//if no skills at all
		|| ( !jumpingObstacle && !dodgingObstacle && !notJumpingObstacle
		    //hit notJumpingObstacle obstacle clause
		    || (notJumpingObstacle && jumped)
		   )		
		) { //hit! 	
			return true;
		}
		return false;
	}
				
	/*---- HIT OBSTACLE ------*/
	public void HitObstacle(ObstaclePosition obstaclePosition, DeathAnimation deathAnimation, ObstacleType obstacleType) {		
		// A hit during a lane switch is judged against both lanes. If the lane being left is
		// clear, the switch is cancelled as a side bump. If both lanes are blocked, it is a real
		// hit. If only the lane being left is blocked, nothing happens. While recentlyHit is set,
		// this falls through to a plain Hit.
		if(moving && !recentlyHit) { //if we were moving when hit, it means we were in between, and thus a draw
			//check if player was really affected before resetting their position
			RecentlyHit();
			if((position == -1 && oldPosition == 0 && !obstaclePosition.center) ||
				(position == 0 && oldPosition == -1 && !obstaclePosition.left) ||
				(position == 0 && oldPosition == 1 && !obstaclePosition.right) ||
			   	(position == 1 && oldPosition == 0 && !obstaclePosition.center) ) {
				CancelMovement ();
			}
			else if (position == -1 && obstaclePosition.left) { //left
				Hit (deathAnimation, obstacleType);				
			}
			else if (position == 0 && obstaclePosition.center) { //center
				Hit(deathAnimation, obstacleType);				
			}
			else if (position == 1 && obstaclePosition.right) { //right
				Hit(deathAnimation, obstacleType);				
			}
		}
		else { //hit obstacles
			Hit(deathAnimation, obstacleType);			
		}
	  }

				
	/*---- NEW GAME ------*/
	public void NewGame() {
		if(starsParticle) starsParticle.SetActive(false);
		EnableBull(false, true);
		vertical = 0;
		horizontal = 0;
		recentlyHit = false;
		rig.constraints = RigidbodyConstraints.FreezeRotation; //avoid weird dirt movements like if gravity was reapplayed
		transform.rotation = Quaternion.identity; //reset rotation
		transform.position = Vector3.zero;
		jumped = false; 
		massiveJump = false; 
		canJump = true;
		down = false;
		position = 0;
		oldPosition = 0;
		moving = false;
		PlayerController.instance.alive = true;		
		Mount(false);
		anim.SetBool("Dead", false);
		//when killed by a fall into the void in previous game, push base.transform up so we don't die
		if(lastHitObstacle == DeathAnimation.Fall) Jump(false);
	}
	

	void DisableStars() {
		if(starsParticle)
			starsParticle.SetActive(false);
	}


	/*---- GET HIT ------*/		
	//what to do when we hit an obstacle

	public void Hit (DeathAnimation deathAnimation, ObstacleType obstacleType) {	
		//if tutorial not done, just roll back
		if(PlayerDataHelper.instance.TutorialDone == false || rollingBack) {
			if(!rollingBack) {
				rollingBack = true;
				rollbackTimer = 0f;
			}
			return; //do not proceed with usual deaths
		}
		// remember what killed us for the revive
		lastHitObstacle = deathAnimation;
		//start/reset achievements affected
		AffectAchievements(obstacleType);

		//turn on stars		
		if(deathAnimation != DeathAnimation.Fall) {
			if(starsParticle) starsParticle.SetActive(true);						
			disableStarsTimer = STARS_DISABLE_DELAY;
		}

		anim.SetTrigger("Hit");
		if (mounted) {
			// When mounted, a hit only costs the mount; Die runs only when unmounted.
			UnMount (); //just death animations when mounted
			playerSound.PlayHitSound(PlayerMountState.HORSE);
		}
		else {			
			Die (deathAnimation); //die for real...
			playerSound.PlayHitSound(PlayerMountState.UNMOUNTED);
		}		
	}

	//what do do when we get hit
	void AffectAchievements(ObstacleType obsType) {
		//fights!
		PlayerDataHelper.instance.GroupAchievIncrement(AchievementController.ONERUNHIT_OBSTACLE, 1);
		PlayerDataHelper.instance.GroupAchievIncrement(AchievementController.TOTALHIT_OBSTACLE, 1);
		//specific obstacle collisions
		if(obsType == ObstacleType.Cactus)
			PlayerDataHelper.instance.GroupAchievIncrement(AchievementController.HIT_CACTUS, 1);
		if(obsType == ObstacleType.Hole) {
			PlayerDataHelper.instance.GroupAchievIncrement(AchievementController.FALL_INTO_HOLE, 1);
		}
        //crash from the back
        if (obsType == ObstacleType.Bot && !mounted)
            PlayerDataHelper.instance.GroupAchievIncrement(AchievementController.KILLED_BY_BOT, 1);
    }

    //the serious thing
    void Die(DeathAnimation deathAnimation) {
		playerSound.PlayRunSound(PlayerMountState.NONE);
		PlayerController.instance.alive = false;
		anim.SetBool("Dead", true); //animation
		anim.SetFloat("DeathAnim", (float)deathAnimation);
		speed.z = 0; //stop running
		//save stuff
		GameController.instance.StorePlayerData ();
		//submit stuff
		if (SocialController.Instance != null) {
			SocialController.Instance.SubmitDistanceScore();
		}
		EventManager.TriggerEvent ("GameOver"); //be safe, only honestly call this when the game is really over...
    }
	

	//Revive function - when revived from an ad
	void Revive() {
		if(starsParticle)
			starsParticle.SetActive(false);		
		playerSound.PlayRunSound(PlayerMountState.UNMOUNTED);
		PlayerController.instance.alive = true;
		canJump = true;
		anim.SetBool("Dead", false);
		// revert anything from previous game
		//when killed by a fall into the void in previous game, push base.transform up so we don't die
		if(lastHitObstacle == DeathAnimation.Fall) Jump(false);
	}

	// cancel last movement movement because we got hit
	void CancelMovement() {
		PlayerDataHelper.instance.GroupAchievIncrement(AchievementController.SIDE_BUMP, 1);
		//set us back the way we were before the last movement
		if(oldPosition > position) {
			anim.SetTrigger("HitLeft");
		}
		else {
			anim.SetTrigger("HitRight");
		}

		position = oldPosition;
		destination.x = position * MoveScale;
		// Mirrors the elapsed time so the switch ends as far from now as it has run. For example,
		// 0.05 s into the 0.15 s switch gives 0.10, so moving clears after another 0.05 s. Origin
		// and destination now both sit on the old lane, so the lerp holds x there.
		movingTimer = MOVING_TIME_TOTAL - movingTimer; //set moving to stop without changing position
	}
}

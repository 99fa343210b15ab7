/*
 * Turns raw input into move, shoot, bull and horseshoe commands for each playing frame. On touch
 * devices only the first touch is read: a drag longer than a DPI-scaled distance becomes one swipe
 * in its main direction, and a finger held still before reaching that distance becomes one shot.
 * Touches that begin over UI are ignored. Without touches it reads axes and buttons and raises
 * gamepadInput. Tutorial locks then cancel blocked directions or shooting before the results reach
 * PlayerMovement, PlayerShooting and PlayerController.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerInput : MonoBehaviour 
{
    //Used to activate different control mechanisms
    public static bool gamepadInput = false;

    private PlayerMovement playerMovement; 
	private PlayerShooting playerShooting;

	private const float TOUCH_SENSITIVITY = 30;		//Lesser Less sensitive
	private const float DEFAULT_DPI = 300;

	private Vector2 touchStart;
	private bool moved;
	private bool touchStarted;
	private float touchSensitivity;
	private float dpi = DEFAULT_DPI;

	void Awake ()
	{
		playerMovement = GetComponent<PlayerMovement>();
		playerShooting = GetComponent<PlayerShooting>();

		if (Screen.dpi>0)
			dpi = Screen.dpi;

		// The swipe distance scales with the screen's DPI. For example, 450 dpi gives 450 / 300 ×
		// 30 = 45 pixels.
		touchSensitivity = dpi / DEFAULT_DPI * TOUCH_SENSITIVITY;
	}

	void Update () 
	{
		int horizontal = 0; 	
		int vertical = 0;	
		bool shootInput = false;
        bool bullInput = false;
        bool horseshoeInput = false;
        gamepadInput = false;

        // While rolling back or not playing, the method returns before sending anything, so the
        // other components get no input call that frame.
        if (playerMovement.rollingBack) return;

		GameState gameState = GameController.instance.gameState;

		if (gameState != GameState.STATE_PLAYING) return;
		
		if (Input.touchCount > 0) //Device
		{
			Touch touch = Input.touches[0];

			if (touch.phase == TouchPhase.Began)
			{
				touchStart = touch.position;
				moved = false;
				// A touch that starts over UI is never treated as a swipe or a shot.
				touchStarted = !IsPointerOverUI();
			}

			else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				if (touchStart.x >=0 && !moved && touchStarted)
				{ 
					Vector2 end = touch.position;
					if ((touchStart-end).magnitude>touchSensitivity)
					{
						moved = true;
						touchStarted = false;

						float x = end.x - touchStart.x;
						float y = end.y - touchStart.y;
						// Setting x to -1 marks this touch's swipe as used until the next Began
						// phase.
						touchStart.x = -1;

						// The larger axis wins. For example, a drag of 60 pixels right and 20 down
						// gives horizontal = 1.
						if (Mathf.Abs(x)>Mathf.Abs(y)) //Horizontal
						{
							horizontal = x>0 ? 1 : -1;
						} else  //Vertical
						{
							vertical = y>0 ? 1 : -1;
						}
					}
					else if (touch.phase == TouchPhase.Stationary && !moved && touchStarted)
					{
						// A finger held still under the threshold fires once, then touchStarted
						// blocks further shots from the same touch.
						shootInput = true;
						touchStarted = false;
					}
				}
			}
		} 
		else //Editor
		{
			// Axes are rounded, so only -1, 0 or 1 reach PlayerMovement.
			horizontal = Mathf.RoundToInt(Input.GetAxis("Horizontal"));
			vertical = Mathf.RoundToInt(Input.GetAxis("Vertical"));
			shootInput = Input.GetButtonDown("AButton");
            bullInput = Input.GetButtonDown("XButton");
            horseshoeInput = Input.GetButtonDown("YButton");
            if(horizontal != 0 || vertical != 0 || shootInput || bullInput || horseshoeInput)
            {
                gamepadInput = true;
            }
		}

		//Tutorial locks
		if (TutorialController.instance.upLocked)
		if (vertical ==1) vertical=0;
		if (TutorialController.instance.downLocked)
		if (vertical ==-1) vertical=0;
		if (TutorialController.instance.leftLocked)
		if (horizontal ==-1) horizontal=0;
		if (TutorialController.instance.rightLocked)
		if (horizontal ==1) horizontal=0;
		if (TutorialController.instance.shootLocked)
		if (shootInput)  shootInput = false;

		playerMovement.SetMovementInput(horizontal,vertical);
		playerShooting.SetShootingInput(shootInput);
        PlayerController.instance.SetPlayerInput(bullInput, horseshoeInput);

    }

	public bool IsPointerOverUI()
	{
		bool UIhit = false; 
		Touch[] myTouches = Input.touches;
		// Checks every touch, not just the first, so any finger over UI counts as a hit.
		for(int i = 0; i < myTouches.Length; i++)
		{
			int id = myTouches[i].fingerId;
			if (EventSystem.current.IsPointerOverGameObject(id))
			{
				UIhit = true;
				break;
			}
		}
		return UIhit;
	}
}

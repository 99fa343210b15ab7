using UnityEngine;

// The tutorial's control locks and hints; the last hint's node is the checkpoint to roll back to.
public class TutorialController : MonoBehaviour
{
	public static TutorialController instance = null;

	public UITutorialPanel tutorialPanel;
	public string[] hintTexts; // indexed by TutorialHint

	[HideInInspector] public bool upLocked;
	[HideInInspector] public bool downLocked;
	[HideInInspector] public bool leftLocked;
	[HideInInspector] public bool rightLocked;
	[HideInInspector] public bool shootLocked;
	[HideInInspector] public Vector3 lastCheckpoint;

	void Awake()
	{
		if (instance == null)
			instance = this;
		else
			Destroy(gameObject);
	}

	// Once the tutorial is done, every call clears the locks.
	public void SetControlsLocks(bool up, bool down, bool left, bool right, bool shoot)
	{
		bool tutorial = !PlayerDataHelper.instance.TutorialDone;
		upLocked = up && tutorial;
		downLocked = down && tutorial;
		leftLocked = left && tutorial;
		rightLocked = right && tutorial;
		shootLocked = shoot && tutorial;
	}

	public void SetTutorialHint(TutorialHint hint, Vector3 nodePosition)
	{
		tutorialPanel.SetHint(hint);
		tutorialPanel.SetText(hintTexts[(int)hint]);
		lastCheckpoint = nodePosition;
	}
}

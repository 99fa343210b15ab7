using UnityEngine;

/// <summary>
/// Helper component to detect when obstacle can be populated on road. Triggered by obstacle exit.
/// </summary>
public class ObstaclePosDetector : MonoBehaviour
{
	public int road; // on which road is this detector
	
	Vector3 tmpPos;
	Obstacle obstacle;

	void Start()
	{
		tmpPos = transform.position;
	}

	void Update()
	{
		// move obstacle detector forward along the player
		if (GameController.instance.gameState == GameState.STATE_PLAYING)
		{
			// Keeps the detector 10 units ahead of the player on its own lane, keeping its start x
			// and y.
			tmpPos.z = PlayerController.instance.gameObject.transform.position.z + 10;
			transform.position = tmpPos;			
		}
	}

	void OnTriggerExit(Collider col)
	{
		// if trigger colider is obstacle - repopulate it
		obstacle = col.gameObject.GetComponent<Obstacle>();
		// Each obstacle leaving the detector is reset and flagged for the detector's lane: -1
		// left, 0 center, 1 right; other values set no lane.
		if (obstacle != null)
		{
			obstacle.ResetPosition();
			switch (road)
			{
				case -1:
					{
						obstacle.obstaclePosition.left = true;
						break;
					}
				case 0:
					{
						obstacle.obstaclePosition.center = true;
						break;
					}
				case 1:
					{
						obstacle.obstaclePosition.right = true;
						break;
					}
			}
		}
	}
}

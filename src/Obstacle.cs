using UnityEngine;

public class Obstacle : MonoBehaviour
{
	public ObstaclePosition obstaclePosition;
	public bool jumpingObstacle; // passed by jumping
	public bool dodgingObstacle; // passed by sliding
	public bool notJumpingObstacle; // hits only a player who jumped
	public DeathAnimation deathAnimation;
	public ObstacleType obstacleType;

	bool laid; // laid on a segment since a detector last marked it

	void OnEnable()
	{
		laid = true;
	}

	// The first detector that the obstacle leaves after it is laid clears the old lane marks; the
	// others of the same pass add theirs.
	public void ResetPosition()
	{
		if (laid)
			obstaclePosition = new ObstaclePosition();
		laid = false;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag != "Player" || PlayerController.instance.Invincible)
			return;
		PlayerMovement playerMovement = other.GetComponent<PlayerMovement>();
		if (playerMovement.CheckObstacleHit(jumpingObstacle, dodgingObstacle, notJumpingObstacle))
			playerMovement.HitObstacle(obstaclePosition, deathAnimation, obstacleType);
	}
}

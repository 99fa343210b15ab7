using UnityEngine;

public class Obstacle : MonoBehaviour
{
	public ObstaclePosition obstaclePosition;
	public bool jumpingObstacle; // passed by jumping
	public bool dodgingObstacle; // passed by sliding
	public bool notJumpingObstacle; // hits only a player who jumped
	public DeathAnimation deathAnimation;
	public ObstacleType obstacleType;

	public void ResetPosition()
	{
		obstaclePosition = new ObstaclePosition();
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

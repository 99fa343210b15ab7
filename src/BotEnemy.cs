/*
 * A bot that hits the player as an obstacle on contact and, once bullets drain its health, adds to
 * the run's kills.
 */
using UnityEngine;

public class BotEnemy : MonoBehaviour
{
	public EnemyType enemyType;
	public int health = 30;
	public DeathAnimation deathAnimation = DeathAnimation.Front;

	int hp;

	// An enabled bot is one the run meets (for the level's missions).
	void OnEnable()
	{
		hp = health;
		GameController.instance.botsMet++;
	}

	public void TakeDamage(int damage)
	{
		// Hits on an already dead bot are ignored, so each kill counts once.
		if (hp <= 0)
			return;
		hp -= damage;
		if (hp > 0)
			return;
		GameController.instance.kills++;
		PlayerController.instance.AddKill(1);
		gameObject.SetActive(false);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
			PlayerController.instance.HitObstacle(deathAnimation);
	}
}

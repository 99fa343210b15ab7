using System.Collections.Generic;
using UnityEngine;

public class BotEnemy : MonoBehaviour
{
	public static List<BotEnemy> active = new List<BotEnemy>(); // bots in play, for explosions

	public EnemyType enemyType;
	public int health = 30;
	public DeathAnimation deathAnimation = DeathAnimation.Front;

	int hp;

	// An enabled bot is one the run meets (for the level's missions).
	void OnEnable()
	{
		hp = health;
		active.Add(this);
		GameController.instance.botsMet++;
	}

	void OnDisable()
	{
		active.Remove(this);
	}

	public void TakeDamage(int damage)
	{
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

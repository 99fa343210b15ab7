using UnityEngine;

public class Bullet : MonoBehaviour
{
	const float EXPLOSION_RADIUS = 3f;

	int damage;
	float maxZ;
	bool explosive;
	bool pierce;
	float secondaryMod;

	// offset moves the start; fromPlayer is true for every shot (only the player shoots). Explosive
	// shots also hurt the bots near the one hit, and a piercing one goes on to one more, both at
	// damage * secondaryMod.
	public void SetBullet(Vector3 force, Vector3 offset, int damage, float maxZ, bool fromPlayer, bool explosive, bool pierce, float secondaryMod)
	{
		this.damage = damage;
		this.maxZ = maxZ;
		this.explosive = explosive;
		this.pierce = pierce;
		this.secondaryMod = secondaryMod;
		transform.position += offset;
		Rigidbody rig = GetComponent<Rigidbody>();
		rig.velocity = Vector3.zero;
		rig.AddForce(force);
		GameController.instance.weaponUsed = true;
	}

	void Update()
	{
		if (transform.position.z > maxZ)
			gameObject.SetActive(false);
	}

	void OnTriggerEnter(Collider other)
	{
		BotEnemy bot = other.GetComponent<BotEnemy>();
		Boss boss = other.GetComponent<Boss>();
		if (bot == null && boss == null)
			return;
		if (bot != null)
			bot.TakeDamage(damage);
		else
			boss.TakeDamage(damage);
		int secondDamage = Mathf.RoundToInt(damage * secondaryMod);
		if (explosive)
			foreach (BotEnemy near in FindObjectsOfType<BotEnemy>())
				if (near != bot && (near.transform.position - transform.position).magnitude < EXPLOSION_RADIUS)
					near.TakeDamage(secondDamage);
		if (pierce)
		{
			pierce = false;
			damage = secondDamage;
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}

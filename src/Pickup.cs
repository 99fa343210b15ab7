using UnityEngine;

// A coin or a power-up, picked up by the player; inactive again once picked or left behind.
public class Pickup : MonoBehaviour
{
	const float MAGNET_RANGE = 8f;

	public bool coin = true; // a coin, else a power-up
	public int gold = 1;
	public BonusItemType bonus;

	void OnEnable()
	{
		EventManager.StartListening("NewGame", Retire);
	}

	void OnDisable()
	{
		EventManager.StopListening("NewGame", Retire);
	}

	void Retire()
	{
		gameObject.SetActive(false);
	}

	void Update()
	{
		Vector3 player = PlayerController.instance.transform.position + Vector3.up;
		if (transform.position.z < player.z - 5f)
		{
			if (coin)
				GameController.instance.coinsMissed++;
			Retire();
		}
		else if (coin && PlayerController.instance.magnetGO.activeInHierarchy && (player - transform.position).magnitude < MAGNET_RANGE)
		{
			transform.position = Vector3.Lerp(transform.position, player, 10f * Time.deltaTime);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag != "Player")
			return;
		if (coin)
		{
			PlayerController.instance.AddGold(gold);
			GameController.instance.coinsPicked++;
		}
		else
		{
			PlayerController.instance.SetBonus(bonus);
		}
		Retire();
	}
}

/*
 * A Player-tagged collider entering the trigger either loads the next level or, in infinite mode,
 * grants the transition reward.
 */
using UnityEngine;

public class LoadLevelTrigger : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" && !GameController.instance.Infinite)
		{
			GameController.instance.LoadNextLevel();
		}
		else if (other.tag == "Player" && GameController.instance.Infinite)
		{
			GameController.instance.InfiniteTransitionReward();
		}
	}
}

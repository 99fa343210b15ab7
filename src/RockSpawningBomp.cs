/*
 * On any collision, spawns a pooled explosion, shakes the camera, drops falling rocks ahead of the
 * player and deactivates itself.
 */
using UnityEngine;

public class RockSpawningBomp : MonoBehaviour
{

	public GameObject explosion;
	public GameObject[] fallingRocks;
	public int fallingRockNumber = 4;
	public float fallingRockInitialDistance = 20;
	public float fallingRockDistance = 10;

	private void OnCollisionEnter(Collision collision)
	{
		ObjectPooler.instance.GetPooledObject(explosion, transform.position, transform.rotation, true);
		Camera.main.GetComponent<CameraFollow>().StartShaking(0f, 0.2f, 1f);

		//spawn falling rocks
		for (int i = 0; i < fallingRockNumber; i++)
		{
			// Integer Random.Range excludes the max, so x is -1, 0 or 1, which scales to -1.5, 0
			// or 1.5.
			float x = Random.Range(-1, 2);
			x = x * 1.5f;

			// With the defaults, rocks appear 20, 30, 40 and 50 units ahead of the player at
			// height 5.
			Vector3 fallingRockPos = new Vector3(x, 5, PlayerController.instance.transform.position.z
			+ fallingRockInitialDistance + i * fallingRockDistance);
			ObjectPooler.instance.GetPooledObject(fallingRocks[Random.Range(0, fallingRocks.Length)], fallingRockPos, Quaternion.identity, true);
		}
		gameObject.SetActive(false);
	}

}

using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
	public static ObjectPooler instance = null;

	const float TRAJECTORY_STEP = 0.2f;

	Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

	void Awake()
	{
		if (instance == null)
			instance = this;
		else
			Destroy(gameObject);
	}

	// An inactive copy of prefab: a pooled one that is inactive, else a new one.
	public GameObject GetPooledObject(GameObject prefab)
	{
		List<GameObject> pool;
		if (!pools.TryGetValue(prefab, out pool))
			pools[prefab] = pool = new List<GameObject>();
		foreach (GameObject pooled in pool)
			if (!pooled.activeSelf)
				return pooled;
		GameObject copy = Instantiate(prefab);
		copy.SetActive(false);
		pool.Add(copy);
		return copy;
	}

	public GameObject GetPooledObject(GameObject prefab, Vector3 position, Quaternion rotation, bool activate)
	{
		GameObject pooled = GetPooledObject(prefab);
		pooled.transform.position = position;
		pooled.transform.rotation = rotation;
		if (activate)
			pooled.SetActive(true);
		return pooled;
	}

	// Lays active copies along the flight from origin, one every TRAJECTORY_STEP seconds, from the
	// fraction start of its time in the air to the fraction end (0 and 1: from the origin back to
	// the origin's height); alongPath turns each copy to face its direction of flight.
	public void DrawTrajectory(GameObject prefab, Vector3 origin, Vector3 velocity, float start, float end, bool alongPath)
	{
		Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		float flight = 2f * velocity.y / -gravity.y;
		for (float t = start * flight; t <= end * flight; t += TRAJECTORY_STEP)
		{
			float pitch = alongPath ? (float)System.Math.Atan2(-(velocity.y + gravity.y * t), velocity.z) * 180f / Mathf.PI : 0f;
			GetPooledObject(prefab, origin + velocity * t + gravity * t * t / 2, Quaternion.Euler(pitch, 0f, 0f), true);
		}
	}
}

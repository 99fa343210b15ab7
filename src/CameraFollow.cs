using UnityEngine;

// On the main camera: follows the player on z (and on y while followingY) and shakes.
public class CameraFollow : MonoBehaviour
{
	public static CameraFollow instance = null;

	[HideInInspector]
	public bool followingY;

	Transform player;
	Vector3 startPosition;
	Vector3 offset;
	float shakeTimer;
	float shakeAmount;
	float shakeSpeed;

	void Awake()
	{
		if (instance == null)
			instance = this;
		else
			Destroy(gameObject);
	}

	void Start()
	{
		player = PlayerController.instance.transform;
		startPosition = transform.position;
		offset = startPosition - player.position;
	}

	// Shakes by amount for duration seconds, then the shake fades by speed per second.
	public void StartShaking(float duration, float amount, float speed)
	{
		shakeTimer = duration;
		shakeAmount = amount;
		shakeSpeed = speed;
	}

	public void StopShaking()
	{
		shakeAmount = 0f;
	}

	void LateUpdate()
	{
		Vector3 position = startPosition;
		position.z = player.position.z + offset.z;
		if (followingY)
			position.y = player.position.y + offset.y;
		if (shakeAmount > 0f)
		{
			position += new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * shakeAmount;
			if (shakeTimer > 0f)
				shakeTimer -= Time.deltaTime;
			else
				shakeAmount -= shakeSpeed * Time.deltaTime;
		}
		transform.position = position;
	}
}

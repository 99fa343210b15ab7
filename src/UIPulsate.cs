using UnityEngine;

// While enabled, the scale pulses around 1.
public class UIPulsate : MonoBehaviour
{
	public float amount = 0.1f;
	public float speed = 6f;

	void Update()
	{
		transform.localScale = Vector3.one * (1f + Mathf.Sin(Time.time * speed) * amount);
	}

	void OnDisable()
	{
		transform.localScale = Vector3.one;
	}
}

/*
 * Slides an achievement banner in from its off-screen position, holds it, slides it out and then
 * destroys it. With the defaults that is 0.5 s in, 2 s held and 0.5 s out. A static flag shared by
 * all banners lets only one animate at a time. Any others wait in NONE until the flag is released.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAchievementCompleted : MonoBehaviour
{
	private enum SlidingStatus
	{
		NONE,
		SLIDING_IN,
		STAYING,
		SLIDING_OUT
	};
	
	public Text achievementText;
	
	private RectTransform rectTransform;
	
	private Vector3 inactivePos;
	private Vector3 activePos;
	
	public float slideTime = 0.5f;
	public float stayTime = 2.0f;

	/// <summary>
	/// Shared across every banner instance; true while one of them is sliding or staying.
	/// </summary>
	private static bool active = false;
	private SlidingStatus slidingStatus = SlidingStatus.NONE;
	private float timer = 0;
	
	void Awake()
	{
		rectTransform = GetComponent<RectTransform>();
		
		inactivePos = rectTransform.anchoredPosition;
		// The hidden position is offset by the banner's own height, so it starts fully displaced
		// from the shown position at y = 0.
		inactivePos.y = rectTransform.sizeDelta.y;
		
		activePos = rectTransform.anchoredPosition;
		activePos.y = 0;
		
		rectTransform.anchoredPosition = inactivePos;
	}
	
	void Update()
	{
		if(slidingStatus == SlidingStatus.NONE)
		{
			// A waiting banner claims the flag the first frame it finds it free, so queued banners
			// play one after another.
			if(!active)
			{
				slidingStatus = SlidingStatus.SLIDING_IN;
				active = true;
			}
		}
		else if(slidingStatus == SlidingStatus.SLIDING_IN)
		{
			timer += Time.deltaTime;
			// Clamp01 keeps the lerp at the end point when the last frame's deltaTime overshoots
			// slideTime.
			rectTransform.anchoredPosition =  Vector2.Lerp(inactivePos, activePos, Mathf.Clamp01(timer/slideTime));
			
			if(timer >= slideTime)
			{
				timer = 0;
				slidingStatus = SlidingStatus.STAYING;
			}
		}
		else if(slidingStatus == SlidingStatus.STAYING)
		{
			timer += Time.deltaTime;
			
			if(timer >= stayTime)
			{
				timer = 0;
				slidingStatus = SlidingStatus.SLIDING_OUT;
			}
		}
		else if(slidingStatus == SlidingStatus.SLIDING_OUT)
		{
			timer += Time.deltaTime;
			rectTransform.anchoredPosition =  Vector2.Lerp(activePos, inactivePos, Mathf.Clamp01(timer/slideTime));
			if(timer >= slideTime)
			{
				timer = 0;
				// Releasing the flag and resetting to NONE before Destroy lets the next banner
				// start, and keeps OnDestroy from clearing the flag a second time.
				active = false;
				slidingStatus = SlidingStatus.NONE;
				Destroy(gameObject);
			}
		}
	}

	// A banner destroyed while it holds the flag (by a scene load) releases it too.
	void OnDestroy()
	{
		if(slidingStatus != SlidingStatus.NONE)
			active = false;
	}
	
	public void SetAchievementText(string text)
	{
		achievementText.text = text;
	}
	
}

using UnityEngine;

public class UIFollowObject : MonoBehaviour 
{

	public RectTransform targetObject;
	private RectTransform rectTransform;


	// Use this for initialization
	void Awake () {
		rectTransform = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 temp = rectTransform.position;
		// The offset is in world units, because position is world-space, not pixels.
		temp.x = targetObject.position.x + 0.9f;
		rectTransform.position = temp;
	}
}

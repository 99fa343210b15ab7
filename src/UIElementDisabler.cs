/*
 * Hides children that lie outside the screen. It waits one frame for the layout to position them,
 * then turns off the layout components so those positions stay fixed. From then on it activates
 * only the children whose world rectangles overlap the canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIElementDisabler : MonoBehaviour
{
	private Rect canvasRect; 

	private bool layoutSet;
	private bool layoutDisabled;

	void Start()
	{
		Canvas canvas = FindObjectOfType<Canvas>();
		Vector3[] corners = new Vector3[4];
		canvas.GetComponent<RectTransform>().GetWorldCorners(corners);
		// World corners come in the order bottom-left, top-left, top-right, bottom-right, so
		// indices 0 and 2 give the rectangle's origin and size.
		canvasRect = new Rect(corners[0].x, corners[0].y, corners[2].x - corners[0].x, corners[2].y - corners[0].y);
	}

	void LateUpdate()
	{
		if(!layoutSet)
		{
			// The first LateUpdate is skipped so the layout group and size fitter have one frame
			// to place the children.
			layoutSet = true;
			return;
		}

		if(!layoutDisabled)
		{
			// Expects a ContentSizeFitter and a VerticalLayoutGroup on this object. Disabling
			// them, and each child's LayoutElement, stops deactivated children from collapsing the
			// layout and shifting the others.
			GetComponent<ContentSizeFitter>().enabled = false;
			GetComponent<VerticalLayoutGroup>().enabled = false;

			for(int i=0; i<transform.childCount; i++)
			{
				LayoutElement layoutElement = transform.GetChild(i).GetComponent<LayoutElement>();

				if(layoutElement == null)
					continue;

				layoutElement.enabled = false;
			}

			layoutDisabled = true;
		}

		for(int i=0; i<transform.childCount; i++)
		{
			Vector3[] corners = new Vector3[4];
			transform.GetChild(i).GetComponent<RectTransform>().GetWorldCorners(corners);
			Rect childRect = new Rect(corners[0].x, corners[0].y, corners[2].x - corners[0].x, corners[2].y - corners[0].y);

			// This runs every frame, so children are turned back on as soon as they overlap the
			// canvas again.
			if (!childRect.Overlaps(canvasRect))
			{
				transform.GetChild(i).gameObject.SetActive(false);
			}
			else
			{
				transform.GetChild(i).gameObject.SetActive(true);
			}
		}
	}
}

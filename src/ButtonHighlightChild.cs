/*
 * Tints the listed child images and texts to follow pointer enter, exit, down and up events, which
 * Start registers on the object's EventTrigger. The static lastActive holds the button pressed
 * most recently: it keeps its pressed colour after the pointer leaves, until another button's
 * PointerDown resets it to normal. The static hoverChild is shared by every instance and is set on
 * enter and cleared on exit.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonHighlightChild : MonoBehaviour
{
	public delegate void EventDelegate(BaseEventData baseEvent);

	public bool overrideColors;
	
	public List<Image> childImages = new List<Image>();
	public List<Text> childTexts = new List<Text>();
	
	public Color normalColor = new Color(255f,255f,255f,255);
	public Color highlightedColor = new Color(245f,245f,245f,255);
	public Color pressedColor = new Color(200f,200f,200f,255);

	public static bool hoverChild;

	public static ButtonHighlightChild lastActive = null;
	
	bool down;
	bool hover;
	
	void Start()
	{
		if (!overrideColors)
		{
			// Unless overrideColors is set, the three colours are copied from a Button on the same
			// object, and the field defaults are kept when there is none.
			Button butt = GetComponent<Button>();
			if (butt != null)
			{
				highlightedColor = butt.colors.highlightedColor;
				normalColor = butt.colors.normalColor;
				pressedColor = butt.colors.pressedColor;
			}
			else
			{
				Debug.Log("No button component here.. falling back to default colors");
			}
		}

		
		
		// add events
		EventTrigger trigger = GetComponent<EventTrigger>();
		
		// Start expects an EventTrigger on the same object; each entry gets its own TriggerEvent
		// with one listener for its event type.
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerDown;
		entry.callback = new EventTrigger.TriggerEvent();
		UnityEngine.Events.UnityAction<BaseEventData> callback = new UnityEngine.Events.UnityAction<BaseEventData>(PointerDown);
		entry.callback.AddListener(callback);
		trigger.triggers.Add(entry);
		
		entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerUp;
		entry.callback = new EventTrigger.TriggerEvent();
		callback = new UnityEngine.Events.UnityAction<BaseEventData>(PointerUp);
		entry.callback.AddListener(callback);
		trigger.triggers.Add(entry);
		
		
		entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerEnter;
		entry.callback = new EventTrigger.TriggerEvent();
		callback = new UnityEngine.Events.UnityAction<BaseEventData>(PointerEnter);
		entry.callback.AddListener(callback);
		trigger.triggers.Add(entry);
		
		entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerExit;
		entry.callback = new EventTrigger.TriggerEvent();
		callback = new UnityEngine.Events.UnityAction<BaseEventData>(PointerExit);
		entry.callback.AddListener(callback);
		trigger.triggers.Add(entry);
	}
	
	public void PointerEnter(BaseEventData baseEvent)
	{
		hoverChild = true;
		hover = true;
		if (down)
		{
			// Entering while still held shows the pressed colour, so dragging back onto a held
			// button restores its pressed look.
			SetPressedColor();
		}
		else
		{
			SetHighlightedColor();
			
		}
	}
	
	public void PointerExit(BaseEventData baseEvent)
	{
		hoverChild = false;

		hover = false;
		// The last pressed button keeps its colour when the pointer leaves, so it stays marked as
		// the active one.
		if (lastActive != this)
		{
			SetNormalColor();
		}
	}

	public void PointerDown(BaseEventData baseEvent)
	{
		down = true;
		if (lastActive != null)
		{
			// Only one button stays marked at a time: the previous one returns to its normal
			// colour before this one takes its place.
			lastActive.SetNormalColor();
		}
		lastActive = this;
		
		SetPressedColor();
	}
	
	public void PointerUp(BaseEventData baseEvent)
	{
		down = false;
		// After release, the colour depends on whether the pointer is still over the button:
		// highlighted if it is, normal if it is not.
		if (!hover)
		{
			SetNormalColor();
		}
		else
		{
			SetHighlightedColor();			
		}
	}
	
	
	void SetHighlightedColor()
	{
		for (int i = 0; i < childImages.Count; i++)
		{
			childImages[i].color = highlightedColor;
		}
		
		for (int i = 0; i < childTexts.Count; i++)
		{
			childTexts[i].color = highlightedColor;
		}
	}
	
	void SetPressedColor()
	{
		for (int i = 0; i < childImages.Count; i++)
		{
			childImages[i].color = pressedColor;
		}
	
		for (int i = 0; i < childTexts.Count; i++)
		{
			childTexts[i].color = pressedColor;
		}
	}
	
	public void SetNormalColor()
	{
		for (int i = 0; i < childImages.Count; i++)
		{
			childImages[i].color = normalColor;
		}
	
		for (int i = 0; i < childTexts.Count; i++)
		{
			childTexts[i].color = normalColor;
		}
	}
}

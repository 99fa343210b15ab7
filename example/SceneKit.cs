// The host's small helpers for building scenes: plain objects, UI elements and prefab assets.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class SceneKit
{
	// A scene object (an asset too when its parent is one).
	public static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		// Passing false keeps the child's local position, rotation and scale as they are instead
		// of preserving its world placement.
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		return go;
	}

	public static GameObject Prefab(string name, GameObject parent = null)
	{
		return StandIn.Asset(name, parent);
	}

	public static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		// With trigger true the collider reports overlaps rather than blocking other bodies.
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	public static Sprite Sprite(string name)
	{
		// Resources.Load gives null when Sprites/ holds no sprite of that name.
		return Resources.Load<Sprite>("Sprites/" + name);
	}

	public static GameObject Ui(string name, GameObject parent, bool active = true)
	{
		// Created with a RectTransform from the start, which UI components lay out against.
		GameObject go = new GameObject(name, typeof(RectTransform));
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		// Activation is set last, after parenting; FindObjectsOfType skips inactive objects, so
		// Program's click and screen listing see only active ones.
		go.SetActive(active);
		return go;
	}

	// A panel: a UI object that starts hidden unless told otherwise.
	public static GameObject Panel(string name, GameObject parent, bool active = false)
	{
		return Ui(name, parent, active);
	}

	public static Text Text(string name, GameObject parent, string text = "")
	{
		Text t = Ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static Image Image(string name, GameObject parent, Sprite sprite = null)
	{
		Image image = Ui(name, parent).AddComponent<Image>();
		image.sprite = sprite;
		return image;
	}

	public static Button Button(string name, GameObject parent, UnityAction onClick = null)
	{
		GameObject go = Ui(name, parent);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		if (onClick != null)
			button.onClick.AddListener(onClick);
		return button;
	}

	public static Slider Slider(string name, GameObject parent, float maxValue = 1f)
	{
		Slider slider = Ui(name, parent).AddComponent<Slider>();
		// Only the maximum is set; the value stays at its default until a caller sets it.
		slider.maxValue = maxValue;
		return slider;
	}

	public static Toggle Toggle(string name, GameObject parent, UnityAction<bool> onChange = null)
	{
		Toggle toggle = Ui(name, parent).AddComponent<Toggle>();
		// Setting isOn raises onValueChanged, so Program.Click flipping a toggle runs this
		// listener.
		if (onChange != null)
			toggle.onValueChanged.AddListener(onChange);
		return toggle;
	}
}

// Plain stand-in for Unity's engine: the UI components (UnityEngine.UI). They keep state only; nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform => GetComponent<RectTransform>();
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		string m_Text = string.Empty;

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		float m_FillAmount = 1f;

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}

	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;

		public static ColorBlock defaultColorBlock => new ColorBlock
		{
			normalColor = new Color(1f, 1f, 1f, 1f),
			highlightedColor = new Color(245 / 255f, 245 / 255f, 245 / 255f, 1f),
			pressedColor = new Color(200 / 255f, 200 / 255f, 200 / 255f, 1f),
			disabledColor = new Color(200 / 255f, 200 / 255f, 200 / 255f, 128 / 255f),
		};
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public ColorBlock colors = ColorBlock.defaultColorBlock;
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		/// <summary>
		/// Nothing here answers pointer input, so onClick runs only when it is invoked directly;
		/// Unity's Button invokes it on a click.
		/// </summary>
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	// value is kept within minValue..maxValue; changing a bound clamps the current value again.
	public class Slider : Selectable
	{
		/// <summary>
		/// Unity's Slider also has onValueChanged, sent when the value changes, and wholeNumbers
		/// rounding; neither exists here.
		/// </summary>
		float m_MinValue, m_MaxValue = 1f, m_Value;

		public float minValue { get { return m_MinValue; } set { m_MinValue = value; this.value = m_Value; } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; this.value = m_Value; } }
		public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); } }
	}

	public class Toggle : Selectable
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();
		bool m_IsOn;

		// Sends onValueChanged when the state changes, as Unity does.
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) return;
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Shadow : UIBehaviour { }

	public class ContentSizeFitter : UIBehaviour { }

	public class VerticalLayoutGroup : UIBehaviour { }

	public class LayoutElement : UIBehaviour { }
}

// The start: registers the two scenes, loads the menu and runs the game loop from typed lines.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Placeholders.Register();
		StandIn.RegisterScene(0, MenuScene.Build);
		StandIn.RegisterScene(1, GameScene.Build);
		StandIn.LoadScene(0);
		StandIn.Frame();

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			Console.WriteLine("> " + line.Trim());
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "left": StandIn.SetAxis("Horizontal", -1); StandIn.Frame(); break;
				case "right": StandIn.SetAxis("Horizontal", 1); StandIn.Frame(); break;
				case "up": StandIn.SetAxis("Vertical", 1); StandIn.Frame(); break;
				case "down": StandIn.SetAxis("Vertical", -1); StandIn.Frame(); break;
				case "a": StandIn.PressButton("AButton"); StandIn.Frame(); break;
				case "x": StandIn.PressButton("XButton"); StandIn.Frame(); break;
				case "y": StandIn.PressButton("YButton"); StandIn.Frame(); break;
				case "swipe": Swipe(arg); break;
				case "tap": Touch(new Vector2(500, 500), TouchPhase.Stationary); break;
				case "click": Click(arg); break;
				case "screen": PrintScreen(); break;
				case "wait": StandIn.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "quit": return;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}
	}

	public static void Swipe(string direction)
	{
		Vector2 move = direction == "left" ? Vector2.left : direction == "right" ? Vector2.right : direction == "up" ? Vector2.up : Vector2.down;
		Touch(new Vector2(500, 500) + move * 200, TouchPhase.Moved);
	}

	// A touch that begins at the screen's middle and goes on at `end` in `phase` the next frame.
	public static void Touch(Vector2 end, TouchPhase phase)
	{
		StandIn.AddTouch(TouchPhase.Began, new Vector2(500, 500));
		StandIn.Frame();
		StandIn.AddTouch(phase, end);
		StandIn.Frame();
		StandIn.AddTouch(TouchPhase.Ended, end);
		StandIn.Frame();
	}

	// NAME, or PARENT/NAME where several buttons share a name: a button's onClick, or a toggle flipped.
	public static bool Click(string name)
	{
		Selectable target = Clickable().FirstOrDefault(s => s.name == name || ParentAndName(s) == name);
		if (target == null)
		{
			Console.WriteLine("no active button " + name);
			return false;
		}
		if (target is Toggle toggle)
			toggle.isOn = !toggle.isOn;
		else
			((Button)target).onClick.Invoke();
		StandIn.Frame();
		return true;
	}

	static Selectable[] Clickable() => UnityEngine.Object.FindObjectsOfType<Selectable>().Where(s => (s is Button || s is Toggle) && s.interactable).ToArray();

	static string ParentAndName(Component c) => c.transform.parent != null ? c.transform.parent.name + "/" + c.name : c.name;

	// The renderer's stand-in: every active text with its object's name, the active panels, then what click takes.
	public static void PrintScreen()
	{
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
			if (!string.IsNullOrEmpty(text.text))
				Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " "));
		string panels = string.Join(", ", UnityEngine.Object.FindObjectsOfType<Transform>()
			.Where(t => t.name.EndsWith("Panel")).Select(t => t.name));
		Console.WriteLine("  [panels: " + panels + "]");
		Selectable[] clickable = Clickable();
		Console.WriteLine("  [buttons: " + string.Join(", ", clickable.Select(s => clickable.Count(o => o.name == s.name) > 1 ? ParentAndName(s) : s.name)) + "]");
	}
}

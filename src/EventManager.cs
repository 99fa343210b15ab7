/*
 * Keeps one UnityEvent per event name in a static dictionary; StartListening creates it on first
 * use, while stopping or triggering a name never listened to does nothing.
 */
using System.Collections.Generic;
using UnityEngine.Events;

// Named events with UnityAction listeners.
public static class EventManager
{
	static Dictionary<string, UnityEvent> events = new Dictionary<string, UnityEvent>();

	public static void StartListening(string eventName, UnityAction listener)
	{
		UnityEvent e;
		if (!events.TryGetValue(eventName, out e))
			events[eventName] = e = new UnityEvent();
		e.AddListener(listener);
	}

	public static void StopListening(string eventName, UnityAction listener)
	{
		UnityEvent e;
		if (events.TryGetValue(eventName, out e))
			e.RemoveListener(listener);
	}

	public static void TriggerEvent(string eventName)
	{
		UnityEvent e;
		if (events.TryGetValue(eventName, out e))
			e.Invoke();
	}
}

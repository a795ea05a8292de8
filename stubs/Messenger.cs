// Plain stand-in for the messenger: listeners by event name, called on a broadcast of that name.
using System;
using System.Collections.Generic;

public delegate void Callback<T>(T arg);

public static class Messenger
{
	public static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void AddListener<T>(string eventType, Callback<T> handler)
	{
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		eventTable[eventType] = Delegate.Combine(d, handler);
	}

	public static void RemoveListener<T>(string eventType, Callback<T> handler)
	{
		Delegate d;
		if (!eventTable.TryGetValue(eventType, out d))
			return;
		d = Delegate.Remove(d, handler);
		if (d == null)
			eventTable.Remove(eventType);
		else
			eventTable[eventType] = d;
	}

	public static void Broadcast<T>(string eventType, T arg)
	{
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d))
			((Callback<T>)d)(arg);
	}
}

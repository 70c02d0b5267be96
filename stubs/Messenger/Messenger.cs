// Stand-in for the Advanced C# Messenger (Messenger, Callback): named events delivered to typed listeners.
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

/// <summary>
/// Global message bus: listeners register under an event name with a callback of 0-3 typed
/// arguments; a broadcast calls, in registration order, every listener of that name whose
/// argument types match. Broadcasting a name nobody listens to does nothing.
/// </summary>
public static class Messenger
{
	private static readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

	static Messenger()
	{
		UnityEngine.Engine.Resetting += Cleanup;
	}

	public static void AddListener(string eventType, Callback handler)
	{
		Add(eventType, handler);
	}

	public static void AddListener<T>(string eventType, Callback<T> handler)
	{
		Add(eventType, handler);
	}

	public static void AddListener<T, U>(string eventType, Callback<T, U> handler)
	{
		Add(eventType, handler);
	}

	public static void AddListener<T, U, V>(string eventType, Callback<T, U, V> handler)
	{
		Add(eventType, handler);
	}

	public static void Broadcast(string eventType)
	{
		foreach (Callback c in Listeners<Callback>(eventType))
			c();
	}

	public static void Broadcast<T>(string eventType, T arg1)
	{
		foreach (Callback<T> c in Listeners<Callback<T>>(eventType))
			c(arg1);
	}

	public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
	{
		foreach (Callback<T, U> c in Listeners<Callback<T, U>>(eventType))
			c(arg1, arg2);
	}

	public static void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3)
	{
		foreach (Callback<T, U, V> c in Listeners<Callback<T, U, V>>(eventType))
			c(arg1, arg2, arg3);
	}

	/// <summary>
	/// Removes every listener of every event.
	/// </summary>
	public static void Cleanup()
	{
		listeners.Clear();
	}

	private static void Add(string eventType, Delegate handler)
	{
		List<Delegate> list;
		if (!listeners.TryGetValue(eventType, out list))
		{
			list = new List<Delegate>();
			listeners[eventType] = list;
		}
		list.Add(handler);
	}

	/// <summary>
	/// A snapshot of the listeners of that name with the given callback type, so listeners may
	/// add or remove listeners while being called.
	/// </summary>
	private static List<D> Listeners<D>(string eventType) where D : Delegate
	{
		List<D> result = new List<D>();
		List<Delegate> list;
		if (listeners.TryGetValue(eventType, out list))
		{
			foreach (Delegate d in list)
			{
				D typed = d as D;
				if (typed != null)
					result.Add(typed);
			}
		}
		return result;
	}
}

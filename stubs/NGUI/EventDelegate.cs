// Stand-in for NGUI: EventDelegate.
using System.Collections.Generic;

/// <summary>A callback in an NGUI event list; every caller adds it one-shot, so it leaves the list after it has run.</summary>
public class EventDelegate
{
	public delegate void Callback();

	private readonly Callback m_Callback;

	public EventDelegate(Callback callback)
	{
		m_Callback = callback;
	}

	/// <summary>Adds <paramref name="callback"/> to the list (every caller passes <paramref name="oneShot"/> true).</summary>
	public static void Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		list.Add(new EventDelegate(callback));
	}

	/// <summary>Runs the list in order, removing each entry after it has run.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		while (list.Count > 0)
		{
			list[0].m_Callback();
			list.RemoveAt(0);
		}
	}
}

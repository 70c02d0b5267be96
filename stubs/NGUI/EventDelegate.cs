// Stand-in for NGUI: EventDelegate.
using System.Collections.Generic;

/// <summary>A callback in an NGUI event list; a one-shot one leaves the list after it has run.</summary>
public class EventDelegate
{
	public delegate void Callback();

	public bool oneShot;
	private readonly Callback m_Callback;

	public EventDelegate(Callback callback)
	{
		m_Callback = callback;
	}

	public void Execute()
	{
		if (m_Callback != null)
		{
			m_Callback();
		}
	}

	/// <summary>Adds <paramref name="callback"/> to the list unless it is there already; returns its entry.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		foreach (EventDelegate d in list)
		{
			if (d.m_Callback == callback)
			{
				return d;
			}
		}
		EventDelegate entry = new EventDelegate(callback);
		entry.oneShot = oneShot;
		list.Add(entry);
		return entry;
	}

	/// <summary>Runs the list in order, removing each one-shot entry after it has run.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		for (int i = 0; i < list.Count;)
		{
			EventDelegate d = list[i];
			d.Execute();
			if (i >= list.Count || list[i] != d)
			{
				continue;
			}
			if (d.oneShot)
			{
				list.RemoveAt(i);
				continue;
			}
			i++;
		}
	}
}

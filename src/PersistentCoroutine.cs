using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timers that live across scene loads. They are ticked every frame by a hidden component on a
/// GameObject kept by DontDestroyOnLoad, made on first use.
/// </summary>
public static class PersistentCoroutine
{
	/// <summary>
	/// Started timers (running or paused); a timer leaves the list once it is stopped or closed
	/// and comes back when it is started again.
	/// </summary>
	private static readonly List<PCT> timers = new List<PCT>();

	private static Runner runner;
	private static bool hadRunner;

	/// <summary>
	/// A stopped timer that runs callback once Elapsed reaches interval. realTime counts
	/// unscaled seconds, otherwise seconds of the game clock.
	/// </summary>
	public static PCT Timer(float interval, Action callback, PCTType type = PCTType.Once, bool realTime = true)
	{
		EnsureRunner();
		return new PCT(interval, callback, null, type, realTime);
	}

	/// <summary>
	/// A stopped timer that calls callback every interval (every frame for 0) until it returns
	/// true.
	/// </summary>
	public static PCT Timer2(float interval, Func<bool> callback, PCTType type = PCTType.Idle, bool realTime = true)
	{
		EnsureRunner();
		return new PCT(interval, null, callback, type, realTime);
	}

	internal static void Track(PCT timer)
	{
		EnsureRunner();
		if (!timers.Contains(timer))
			timers.Add(timer);
	}

	/// <summary>
	/// Makes the runner when there is none. A runner that was destroyed took its world with it,
	/// so the timers it ticked are dropped.
	/// </summary>
	private static void EnsureRunner()
	{
		if (runner)
			return;
		if (hadRunner)
			timers.Clear();
		GameObject go = new GameObject("PersistentCoroutine");
		UnityEngine.Object.DontDestroyOnLoad(go);
		runner = go.AddComponent<Runner>();
		hadRunner = true;
	}

	/// <summary>
	/// One frame: ticks every started timer and drops the ones that have stopped. A failing
	/// callback is logged and does not stop the others.
	/// </summary>
	private static void TickAll()
	{
		PCT[] running = timers.ToArray();
		foreach (PCT timer in running)
		{
			try
			{
				timer.Tick();
			}
			catch (Exception e)
			{
				Debug.LogException(e, runner);
			}
		}
		timers.RemoveAll(t => !t.Enabled);
	}

	/// <summary>
	/// The hidden component that gives the timers their frames.
	/// </summary>
	private class Runner : MonoBehaviour
	{
		void Update()
		{
			if (runner == this)
				TickAll();
		}
	}
}

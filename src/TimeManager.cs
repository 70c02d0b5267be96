using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game clock over Time.timeScale. The scale in force is 0 while time or the game is paused,
/// otherwise the lowest of the base scale and the active slow-downs.
/// </summary>
public static class TimeManager
{
	/// <summary>
	/// One slow-down; Remaining counts down on its clock, float.MaxValue lasts until stopped.
	/// </summary>
	private class SlowDown
	{
		public object Tag;
		public float Scale;
		public float Remaining;
		public bool RealTime;
	}

	private static float baseScale = 1f;
	private static bool timePaused;
	private static bool gamePaused;
	private static readonly List<SlowDown> slowDowns = new List<SlowDown>();

	/// <summary>
	/// Counts down the timed slow-downs every frame while any is active.
	/// </summary>
	private static PCT countdown;

	/// <summary>
	/// The scale in force.
	/// </summary>
	public static float TimeScale
	{
		get
		{
			if (timePaused || gamePaused)
				return 0f;
			float scale = baseScale;
			foreach (SlowDown slow in slowDowns)
			{
				if (slow.Scale < scale)
					scale = slow.Scale;
			}
			return scale;
		}
	}

	/// <summary>
	/// This frame's delta: on the game clock when affectByTimeManager, otherwise unscaled.
	/// </summary>
	public static float DeltaTime(bool affectByTimeManager)
	{
		return affectByTimeManager ? Time.deltaTime : Time.unscaledDeltaTime;
	}

	/// <summary>
	/// Sets the base scale (not below 0).
	/// </summary>
	public static void SetTimeScale(float timeScale)
	{
		baseScale = Mathf.Max(0f, timeScale);
		Apply();
	}

	public static void PauseTime()
	{
		timePaused = true;
		Apply();
	}

	public static void UnpauseTime()
	{
		timePaused = false;
		Apply();
	}

	/// <summary>
	/// Pauses apart from PauseTime, so each unpause restores only its own pause.
	/// </summary>
	public static void PauseGame()
	{
		gamePaused = true;
		Apply();
	}

	public static void UnpauseGame()
	{
		gamePaused = false;
		Apply();
	}

	/// <summary>
	/// An untagged slow-down for duration seconds (real or game).
	/// </summary>
	public static void SlowTime(float timeScale, float duration, bool realTime)
	{
		Add(null, timeScale, duration, realTime);
	}

	/// <summary>
	/// A slow-down under tag; a second start with the same tag replaces the first.
	/// float.MaxValue lasts until StopSlowTimeWithTag.
	/// </summary>
	public static void StartSlowTimeWithTag(object tag, float timeScale, float duration, bool realTime)
	{
		slowDowns.RemoveAll(s => tag.Equals(s.Tag));
		Add(tag, timeScale, duration, realTime);
	}

	public static void StopSlowTimeWithTag(object tag)
	{
		slowDowns.RemoveAll(s => tag.Equals(s.Tag));
		Apply();
	}

	/// <summary>
	/// Ends every slow-down, tagged or not.
	/// </summary>
	public static void ForceStopTimeScale()
	{
		slowDowns.Clear();
		Apply();
	}

	private static void Add(object tag, float timeScale, float duration, bool realTime)
	{
		if (duration > 0f)
		{
			slowDowns.Add(new SlowDown
			{
				Tag = tag,
				Scale = Mathf.Max(0f, timeScale),
				Remaining = duration,
				RealTime = realTime
			});
			if (duration < float.MaxValue)
			{
				// A fresh countdown replaces the last one, so exactly one counts every timed
				// slow-down down, even after the timers' runner was lost.
				if (countdown != null)
					countdown.Close();
				countdown = PersistentCoroutine.Timer2(0f, CountDown, PCTType.Once, true);
				countdown.Start();
			}
		}
		Apply();
	}

	/// <summary>
	/// One frame of the timed slow-downs; answers true (the countdown closes) once none is left.
	/// </summary>
	private static bool CountDown()
	{
		bool changed = false;
		bool timed = false;
		for (int i = slowDowns.Count - 1; i >= 0; i--)
		{
			SlowDown slow = slowDowns[i];
			if (slow.Remaining == float.MaxValue)
				continue;
			slow.Remaining -= DeltaTime(!slow.RealTime);
			if (slow.Remaining <= 0f)
			{
				slowDowns.RemoveAt(i);
				changed = true;
			}
			else
				timed = true;
		}
		if (changed)
			Apply();
		return !timed;
	}

	private static void Apply()
	{
		Time.timeScale = TimeScale;
	}
}

// Stand-in for UFPS: delayed callbacks run on the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs callbacks after a delay in game time (Time.time). The component that runs them is created
/// on first use and kept across level loads; a level load cancels the timers whose handle has
/// CancelOnLoad set (the default), and an engine reset cancels all. A callback that throws is
/// logged and the others still run.
/// </summary>
public class vp_Timer : MonoBehaviour
{
	public delegate void Callback();

	/// <summary>
	/// A scheduled call. Scheduling again with the same handle replaces what it held.
	/// </summary>
	public class Handle
	{
		internal Callback m_Callback;
		internal float m_DueTime;
		/// <summary>
		/// True (the default) to cancel the call when a level loads.
		/// </summary>
		public bool CancelOnLoad = true;

		/// <summary>
		/// Drops the waiting call, if any.
		/// </summary>
		public void Cancel()
		{
			s_Pending.Remove(this);
			m_Callback = null;
		}
	}

	static readonly List<Handle> s_Pending = new List<Handle>();
	static vp_Timer s_Host;

	static vp_Timer()
	{
		UnityEngine.Engine.Resetting += () =>
		{
			CancelAll();
			s_Host = null;
		};
	}

	/// <summary>
	/// Calls the callback once, delay seconds of game time from now (on the first frame at or
	/// after that time). A given handle is cancelled first and then holds this call.
	/// </summary>
	public static void In(float delay, Callback callback, Handle timerHandle = null)
	{
		if (callback == null)
			return;
		Handle handle = timerHandle ?? new Handle();
		handle.Cancel();
		handle.m_Callback = callback;
		handle.m_DueTime = Time.time + delay;
		s_Pending.Add(handle);
		if (s_Host == null)
		{
			GameObject go = new GameObject("vp_Timer");
			DontDestroyOnLoad(go);
			s_Host = go.AddComponent<vp_Timer>();
		}
	}

	/// <summary>
	/// Cancels every waiting call.
	/// </summary>
	public static void CancelAll()
	{
		foreach (Handle h in s_Pending.ToArray())
			h.Cancel();
	}

	void Update()
	{
		float now = Time.time;
		foreach (Handle h in s_Pending.ToArray())
		{
			if (!s_Pending.Contains(h) || h.m_DueTime > now)
				continue;
			Callback callback = h.m_Callback;
			h.Cancel();
			try
			{
				callback();
			}
			catch (Exception e)
			{
				Debug.LogException(e, this);
			}
		}
	}

	void OnLevelWasLoaded(int level)
	{
		foreach (Handle h in s_Pending.ToArray())
			if (h.CancelOnLoad)
				h.Cancel();
	}
}

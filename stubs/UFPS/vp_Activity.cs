// Stand-in for UFPS: activities (things that start, last and stop).
using System;
using UnityEngine;

/// <summary>
/// An activity of the event handler. Bound methods: OnStart_X and OnStop_X run when it starts and
/// stops; CanStart_X (bool) must all allow TryStart.
/// </summary>
public class vp_Activity : vp_Event
{
	/// <summary>
	/// The value the activity was started with (TryStart(argument) or set before Start).
	/// </summary>
	public object Argument;
	/// <summary>
	/// When above 0, the activity stops by itself this many seconds (game time) after it starts.
	/// May be set by an OnStart_ callback for the run that is starting.
	/// </summary>
	public float AutoDuration;
	/// <summary>
	/// TryStop is refused until the activity has run this many seconds.
	/// </summary>
	public float MinDuration;

	bool m_Active;
	float m_NextAllowedStop;
	readonly vp_Timer.Handle m_AutoStop = new vp_Timer.Handle();

	/// <summary>
	/// Raised with true on start and false on stop (states bound to the activity).
	/// </summary>
	internal Action<bool> StateChanged;

	public bool Active
	{
		get { return m_Active; }
	}

	protected override Delegate[] Find(object target)
	{
		return new Delegate[] { Method<Action>(target, "OnStart_"), Method<Action>(target, "OnStop_"),
			Method<Func<bool>>(target, "CanStart_") };
	}

	/// <summary>
	/// Starts the activity unless it is active or any CanStart_ refuses.
	/// </summary>
	public bool TryStart()
	{
		if (m_Active)
			return false;
		foreach (Func<bool> can in Each<Func<bool>>(2))
			if (!can())
				return false;
		Start();
		return true;
	}

	/// <summary>
	/// Stops the activity unless it is inactive or younger than MinDuration.
	/// </summary>
	public bool TryStop()
	{
		if (!m_Active || Time.time < m_NextAllowedStop)
			return false;
		Stop();
		return true;
	}

	/// <summary>
	/// Starts the activity without asking.
	/// </summary>
	public void Start()
	{
		m_AutoStop.Cancel();
		m_Active = true;
		m_NextAllowedStop = Time.time + MinDuration;
		foreach (Action a in Each<Action>(0))
			a();
		if (StateChanged != null)
			StateChanged(true);
		if (m_Active && AutoDuration > 0)
			vp_Timer.In(AutoDuration, Stop, m_AutoStop);
	}

	/// <summary>
	/// Stops an active activity without asking.
	/// </summary>
	public void Stop()
	{
		if (!m_Active)
			return;
		m_AutoStop.Cancel();
		m_Active = false;
		foreach (Action a in Each<Action>(1))
			a();
		if (StateChanged != null)
			StateChanged(false);
	}
}

/// <summary>
/// An activity started with an argument of type V.
/// </summary>
public class vp_Activity<V> : vp_Activity
{
	/// <summary>
	/// Tries to start with this argument; on refusal the previous argument is kept.
	/// </summary>
	public bool TryStart<T>(T argument)
	{
		object previous = Argument;
		Argument = argument;
		if (TryStart())
			return true;
		Argument = previous;
		return false;
	}
}

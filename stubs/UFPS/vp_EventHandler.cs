// Stand-in for UFPS: the event handler that binds registered objects to its events by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Holds named events: every field of an event type (vp_Activity, vp_Message, vp_Value,
/// vp_Attempt and their generic forms), private and protected ones too, gets its own event named
/// after the field. Objects registered with Register are bound to those events through their
/// OnStart_/OnStop_/CanStart_/OnMessage_/OnValue_/OnAttempt_ members.
/// vp_Components register themselves with the handler above them.
/// </summary>
public abstract class vp_EventHandler : MonoBehaviour
{
	/// <summary>
	/// The events and registered objects of one handler. Kept outside the component, so a cloned
	/// handler builds its own instead of sharing the original's.
	/// </summary>
	sealed class State
	{
		public readonly List<vp_Event> Events = new List<vp_Event>();
		public readonly List<object> Targets = new List<object>();
	}

	static readonly ConditionalWeakTable<vp_EventHandler, State> s_States = new ConditionalWeakTable<vp_EventHandler, State>();

	protected virtual void Awake()
	{
		Init();
	}

	/// <summary>
	/// Creates this handler's events on first use (Awake or the first Register, whichever comes
	/// first).
	/// </summary>
	State Init()
	{
		State state;
		if (s_States.TryGetValue(this, out state))
			return state;
		state = new State();
		s_States.Add(this, state);
		for (Type t = GetType(); t != typeof(vp_EventHandler); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!typeof(vp_Event).IsAssignableFrom(f.FieldType) || f.FieldType.IsAbstract)
					continue;
				vp_Event e = (vp_Event)Activator.CreateInstance(f.FieldType);
				e.EventName = f.Name;
				f.SetValue(this, e);
				state.Events.Add(e);
			}
		}
		return state;
	}

	/// <summary>
	/// Binds the target's callbacks to this handler's events (once per target).
	/// </summary>
	public void Register(object target)
	{
		State state = Init();
		if (target == null || state.Targets.Contains(target))
			return;
		state.Targets.Add(target);
		foreach (vp_Event e in state.Events)
			e.Bind(target);
	}

	/// <summary>
	/// Removes the target's callbacks from this handler's events.
	/// </summary>
	public void Unregister(object target)
	{
		State state = Init();
		if (target == null || !state.Targets.Remove(target))
			return;
		foreach (vp_Event e in state.Events)
			e.Unbind(target);
	}
}

/// <summary>
/// An event handler whose activities can switch states of the vp_Components below it.
/// </summary>
public abstract class vp_StateEventHandler : vp_EventHandler
{
	/// <summary>
	/// The components whose states follow the bound activities (every vp_Component below, inactive
	/// ones too, collected on Awake).
	/// </summary>
	protected List<vp_Component> m_StateTargets = new List<vp_Component>();

	protected override void Awake()
	{
		base.Awake();
		m_StateTargets = new List<vp_Component>(GetComponentsInChildren<vp_Component>(true));
	}

	/// <summary>
	/// While the activity is active, every state target has the state named after it switched on.
	/// </summary>
	protected void BindStateToActivity(vp_Activity a)
	{
		string state = a.EventName;
		a.StateChanged += on =>
		{
			foreach (vp_Component c in m_StateTargets.ToArray())
				if (c != null)
					c.SetState(state, on);
		};
	}
}

/// <summary>
/// The player's events.
/// </summary>
public class vp_PlayerEventHandler : vp_StateEventHandler
{
	public vp_Activity Attack;
	public vp_Activity Reload;
	public vp_Activity Zoom;
	public vp_Activity Dead;
	public vp_Activity<int> SetWeapon;
	public vp_Attempt AutoReload;
	public vp_Attempt RefillCurrentWeapon;
	public vp_Value<float> CurrentWeaponReloadDuration;
	public vp_Value<Vector3> Position;

	/// <summary>
	/// The handler registers itself, so it answers Position.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		Register(this);
	}

	/// <summary>
	/// The player's position is the position of the handler's object.
	/// </summary>
	Vector3 OnValue_Position
	{
		get { return transform.position; }
	}
}

/// <summary>
/// The first-person player's events.
/// </summary>
public class vp_FPPlayerEventHandler : vp_PlayerEventHandler
{
	/// <summary>
	/// A camera shake; its argument is a Vector3 (horizontal strength, vertical strength, seconds).
	/// </summary>
	public vp_Activity<Vector3> Earthquake;
}

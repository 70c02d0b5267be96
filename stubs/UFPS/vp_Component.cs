// Stand-in for UFPS: the base of the player's components.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A component of the player: it finds the event handler in its parents and is registered with
/// it while enabled, so its OnStart_/OnMessage_/... members are bound to the handler's events.
/// </summary>
public class vp_Component : MonoBehaviour
{
	Transform m_Transform;
	vp_EventHandler m_EventHandler;
	HashSet<string> m_States = new HashSet<string>();

	/// <summary>
	/// This component's Transform, cached.
	/// </summary>
	public Transform Transform
	{
		get
		{
			if (m_Transform == null)
				m_Transform = transform;
			return m_Transform;
		}
	}

	/// <summary>
	/// The event handler on this object or its nearest parent that has one (null when none).
	/// </summary>
	public vp_EventHandler EventHandler
	{
		get
		{
			if (m_EventHandler == null)
				m_EventHandler = GetComponentInParent<vp_EventHandler>();
			return m_EventHandler;
		}
	}

	protected virtual void Awake()
	{
		m_Transform = transform;
		m_EventHandler = GetComponentInParent<vp_EventHandler>();
		m_States = new HashSet<string>();
	}

	protected virtual void OnEnable()
	{
		if (EventHandler != null)
			EventHandler.Register(this);
	}

	protected virtual void OnDisable()
	{
		if (m_EventHandler != null)
			m_EventHandler.Unregister(this);
	}

	protected virtual void Start()
	{
		ResetState();
	}

	/// <summary>
	/// Applies the component's current settings; the base component has none to apply.
	/// </summary>
	public virtual void Refresh()
	{
	}

	/// <summary>
	/// Turns every state off and applies the settings again.
	/// </summary>
	public virtual void ResetState()
	{
		m_States.Clear();
		Refresh();
	}

	/// <summary>
	/// Switches a named state (an activity bound by vp_StateEventHandler) and applies the settings.
	/// </summary>
	internal void SetState(string state, bool enabled)
	{
		if (enabled ? m_States.Add(state) : m_States.Remove(state))
			Refresh();
	}
}

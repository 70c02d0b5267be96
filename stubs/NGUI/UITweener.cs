// Stand-in for NGUI: UITweener, the base of NGUI's tween components.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Animates a value from 0 to 1 (forward) or 1 to 0 (reverse) over <see cref="duration"/> seconds
/// after <see cref="delay"/>, one step each Update, on unscaled time. At the end it samples the
/// last value, disables itself and runs <see cref="onFinished"/> (callbacks added while it runs
/// wait for the next finish).
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private bool m_Started;
	private float m_StartTime;
	private float m_Factor;
	private float m_Direction = 1f;

	private void Update()
	{
		float delta = Time.unscaledDeltaTime;
		float time = Time.unscaledTime;
		if (!m_Started)
		{
			m_Started = true;
			m_StartTime = time + delay;
		}
		if (time < m_StartTime)
		{
			return;
		}
		m_Factor += (duration > 0f ? delta / duration : 1f) * m_Direction;
		if (duration == 0f || m_Factor > 1f || m_Factor < 0f)
		{
			m_Factor = Mathf.Clamp01(m_Factor);
			Sample(m_Factor, true);
			enabled = false;
			List<EventDelegate> finished = onFinished;
			onFinished = new List<EventDelegate>();
			EventDelegate.Execute(finished);
		}
		else
		{
			Sample(m_Factor, false);
		}
	}

	private void OnDisable()
	{
		m_Started = false;
	}

	/// <summary>Shows the state at <paramref name="factor"/> (clamped to 0..1).</summary>
	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	/// <summary>Applies the tweened value at <paramref name="factor"/> (0 to 1).</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>Plays on from where it stands, forward or in reverse.</summary>
	public void Play(bool forward)
	{
		m_Direction = forward ? 1f : -1f;
		if (!enabled)
		{
			m_Started = false;
			enabled = true;
		}
	}

	/// <summary>
	/// The <typeparamref name="T"/> tweener of <paramref name="go"/> (added when missing), reset to
	/// play forward from 0 over <paramref name="duration"/> seconds and enabled.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		comp.m_Started = false;
		comp.m_Factor = 0f;
		comp.m_Direction = 1f;
		comp.duration = duration;
		comp.enabled = true;
		return comp;
	}
}

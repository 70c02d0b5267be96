using System;
using UnityEngine;

/// <summary>
/// Show and hide helpers for NGUI objects: fade a widget or panel in or out, or scale it up from
/// or down to zero, with an NGUI tweener, then call back.
/// </summary>
public static class NGUITools_Ex
{
	/// <summary>
	/// Fades the widget or panel on go to alpha 1 (show) or 0 (hide) over duration seconds with a
	/// TweenAlpha, then runs onFinished. A duration of 0 sets the alpha at once. A new call
	/// replaces the callback of one still running.
	/// </summary>
	public static void _TweenAlpha(this GameObject go, bool show, float duration = 0.25f, Action onFinished = null)
	{
		UITweener tween = TweenAlpha.Begin(go, duration, show ? 1f : 0f);
		Then(tween, duration, onFinished);
	}

	/// <summary>
	/// Same as the GameObject form, on the component's GameObject.
	/// </summary>
	public static void _TweenAlpha(this Component c, bool show, float duration = 0.25f, Action onFinished = null)
	{
		c.gameObject._TweenAlpha(show, duration, onFinished);
	}

	/// <summary>
	/// Scales go to one (show) or zero (hide) over duration seconds with a TweenScale, then runs
	/// onFinished. A duration of 0 sets the scale at once.
	/// </summary>
	public static void _TweenScale(this GameObject go, bool show, float duration = 0.25f, Action onFinished = null)
	{
		UITweener tween = TweenScale.Begin(go, duration, show ? Vector3.one : Vector3.zero);
		Then(tween, duration, onFinished);
	}

	/// <summary>
	/// Makes onFinished the only callback of the tween; with no duration the tween is already
	/// done, so it runs at once.
	/// </summary>
	private static void Then(UITweener tween, float duration, Action onFinished)
	{
		tween.onFinished.Clear();
		if (onFinished == null)
			return;
		if (duration <= 0f)
			onFinished();
		else
			EventDelegate.Add(tween.onFinished, () => onFinished(), true);
	}
}

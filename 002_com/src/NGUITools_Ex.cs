using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Show and hide helpers for NGUI objects: fade a widget or panel in or out, or scale it up from
/// or down to zero, then call back.
/// </summary>
public static class NGUITools_Ex
{
	/// <summary>
	/// Fades the widget or panel on go to alpha 1 (show) or 0 (hide) over duration seconds with an
	/// NGUI TweenAlpha, then runs onFinished. A duration of 0 sets the alpha at once. A new call
	/// replaces the callback of one still running.
	/// </summary>
	public static void _TweenAlpha(this GameObject go, bool show, float duration = 0.25f, Action onFinished = null)
	{
		float alpha = show ? 1f : 0f;
		TweenAlpha tween = go.GetComponent<TweenAlpha>();
		if (duration <= 0f)
		{
			if (tween)
			{
				tween.onFinished.Clear();
				tween.enabled = false;
			}
			UIRect rect = go.GetComponent<UIRect>();
			if (rect)
				rect.alpha = alpha;
			if (onFinished != null)
				onFinished();
			return;
		}

		tween = TweenAlpha.Begin(go, duration, alpha);
		tween.onFinished.Clear();
		if (onFinished != null)
			EventDelegate.Add(tween.onFinished, () => onFinished(), true);
	}

	/// <summary>
	/// Same as the GameObject form, on the component's GameObject.
	/// </summary>
	public static void _TweenAlpha(this Component c, bool show, float duration = 0.25f, Action onFinished = null)
	{
		c.gameObject._TweenAlpha(show, duration, onFinished);
	}

	/// <summary>
	/// Scales go to one (show) or zero (hide) over duration seconds of real time, then runs
	/// onFinished. A duration of 0 sets the scale at once; a new call replaces one still running.
	/// </summary>
	public static void _TweenScale(this GameObject go, bool show, float duration = 0.25f, Action onFinished = null)
	{
		Transform t = go.transform;
		Vector3 scale = show ? Vector3.one : Vector3.zero;
		DOTween.Kill(t, false);
		if (duration <= 0f)
		{
			t.localScale = scale;
			if (onFinished != null)
				onFinished();
			return;
		}

		DOTween.To(() => t.localScale, s => t.localScale = s, scale, duration)
			.SetId(t)
			.SetUpdate(true)
			.Play()
			.OnComplete(() => {
				if (onFinished != null)
					onFinished();
			});
	}
}

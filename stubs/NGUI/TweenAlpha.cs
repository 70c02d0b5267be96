// Stand-in for NGUI: TweenAlpha.
using UnityEngine;

/// <summary>Fades the alpha of the UIRect on its object (or the first one below it).</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	private float m_Alpha = 1f;

	/// <summary>The alpha of the rect, or the tweener's own value when there is no rect.</summary>
	public float value
	{
		get
		{
			UIRect rect = Rect;
			return rect != null ? rect.alpha : m_Alpha;
		}
		set
		{
			UIRect rect = Rect;
			if (rect != null)
			{
				rect.alpha = value;
			}
			m_Alpha = value;
		}
	}

	private UIRect Rect
	{
		get
		{
			UIRect rect = GetComponent<UIRect>();
			return rect != null ? rect : GetComponentInChildren<UIRect>();
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from + (to - from) * factor;
	}

	/// <summary>
	/// Fades <paramref name="go"/> from its alpha now to <paramref name="alpha"/>. With no duration
	/// the alpha is set at once, without running onFinished.
	/// </summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

using System;
using UnityEngine;

/// <summary>
/// Counts the label on this object (or under it) from the shown number to another whole number.
/// </summary>
public class TweenLong : UITweener
{
	public long from;
	public long to;

	private UILabel label;
	private long shown;

	/// <summary>
	/// The number the label shows now.
	/// </summary>
	public long value
	{
		get { return shown; }
		set
		{
			shown = value;
			if (!label)
				label = GetComponentInChildren<UILabel>();
			if (label)
				label.text = shown.ToString();
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from + (long)Math.Round((to - from) * (double)factor);
	}

	/// <summary>
	/// Counts the label on go to the number to over duration seconds; 0 shows it at once.
	/// </summary>
	public static TweenLong Begin(GameObject go, float duration, long to)
	{
		TweenLong comp = UITweener.Begin<TweenLong>(go, duration);
		comp.from = comp.value;
		comp.to = to;
		if (duration <= 0f)
		{
			comp.value = to;
			comp.enabled = false;
		}
		return comp;
	}
}

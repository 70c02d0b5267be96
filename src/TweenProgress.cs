using UnityEngine;

/// <summary>
/// Moves the progress bar on this object from its shown value to another (0 to 1).
/// </summary>
public class TweenProgress : UITweener
{
	public float from;
	public float to = 1f;

	private UIProgressBar bar;
	private float shown;

	/// <summary>
	/// The value the bar shows now; setting it moves the bar at once.
	/// </summary>
	public float value
	{
		get { return shown; }
		set
		{
			shown = Mathf.Clamp01(value);
			if (!bar)
				bar = GetComponent<UIProgressBar>();
			if (bar)
				bar.value = shown;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.Lerp(from, to, factor);
	}

	/// <summary>
	/// Moves the bar on go to value over duration seconds; 0 sets it at once.
	/// </summary>
	public static TweenProgress Begin(GameObject go, float duration, float value)
	{
		TweenProgress comp = UITweener.Begin<TweenProgress>(go, duration);
		comp.from = comp.value;
		comp.to = Mathf.Clamp01(value);
		if (duration <= 0f)
		{
			comp.value = comp.to;
			comp.enabled = false;
		}
		return comp;
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "special" show and hide of a UI screen: the NGUI tweeners on the screen's children play
/// forward to show it and backward to hide it.
/// </summary>
public class UITweenSpecial : MonoBehaviour
{
	private UITweener[] tweeners;
	private float length;
	private PCT done;

	/// <summary>
	/// Collects the tweeners under this object (not its own), holds them until Play, and returns
	/// the length of the special tween: the latest end (delay + duration) among them.
	/// </summary>
	public float Initialize()
	{
		List<UITweener> found = new List<UITweener>();
		foreach (UITweener tween in GetComponentsInChildren<UITweener>(true))
		{
			if (tween.gameObject == gameObject)
				continue;
			tween.enabled = false;
			found.Add(tween);
		}
		tweeners = found.ToArray();

		length = 0f;
		foreach (UITweener tween in tweeners)
			length = Mathf.Max(length, tween.delay + tween.duration);
		return length;
	}

	/// <summary>
	/// Plays every child tweener forward (show) or backward (hide) and runs onFinished once the
	/// longest has had its time (real seconds, as the tweeners run).
	/// </summary>
	public void Play(bool forward, Action onFinished)
	{
		if (tweeners == null)
			Initialize();
		if (done != null)
			done.Close();

		foreach (UITweener tween in tweeners)
		{
			if (tween)
				tween.Play(forward);
		}

		done = PersistentCoroutine.Timer(length, () => {
			done = null;
			onFinished();
		});
		done.Start();
	}

	void OnDestroy()
	{
		if (done != null)
			done.Close();
	}
}

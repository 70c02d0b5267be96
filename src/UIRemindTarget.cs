/*
 * Plays a repeated attention pulse on this sprite and its parent. After delay seconds the parent
 * and target scale from their From to their To values while the sprite fades from opaque to clear,
 * and each burst schedules the next one after interval until totalLoops bursts have run. Enabling
 * restarts the count; disabling kills the tweens and closes the pending timer.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class UIRemindTarget : MonoBehaviour {
	public float delay = 1f;
	public int totalLoops = 3;
	public float interval = 0.5f;
	public int singleLoops = 2;
	public float duration = 0.25f;
	public Vector3 targetScaleFrom;
	public Vector3 targetScaleTo;
	public Vector3 parentScaleFrom;
	public Vector3 parentScaleTo;

	private Transform parent;
	private Transform target;
	private UISprite sprite;
	private int tick;
	private Action action;
	private PCT pct;

	void Awake() {
		parent = transform.parent;
		target = transform;
		sprite = GetComponent<UISprite>();

		parent.localScale = Vector3.one;
		target.localScale = Vector3.one;
		sprite.alpha = 0f;

		action = () => {
			parent.localScale = parentScaleFrom;
			DOTween.To(() => parent.localScale, s => parent.localScale = s, parentScaleTo, duration).SetLoops(singleLoops).SetId(this).Play().OnComplete(() => {
				// tick counts finished bursts; with totalLoops 3 the burst runs three times and
				// the third schedules nothing.
				if((tick += 1) < totalLoops) {
					pct = PersistentCoroutine.Timer(interval, action);
					pct.Start();
				}
			});

			target.localScale = targetScaleFrom;
			DOTween.To(() => target.localScale, s => target.localScale = s, targetScaleTo, duration).SetLoops(singleLoops).SetId(this).Play();

			sprite.alpha = 1f;
			DOTween.To(() => sprite.alpha, a => sprite.alpha = a, 0f, duration).SetLoops(singleLoops).SetId(this).Play();
		};
	}

	void OnEnable() {
		tick = 0;
		pct = PersistentCoroutine.Timer(delay, action);
		pct.Start();
	}

	void OnDisable() {
		DOTween.Kill(this, false);
		pct.Close();
	}
}

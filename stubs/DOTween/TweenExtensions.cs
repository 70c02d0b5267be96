// Stand-in for DOTween (DG.Tweening): settings, control and Transform shortcuts of tweens.
using System;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>Chained settings of a tween, set before it starts.</summary>
	public static class TweenSettingsExtensions
	{
		public static T SetAutoKill<T>(this T t) where T : Tween
		{
			t.autoKill = true;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		/// <summary>Tags the tween so DOTween.Kill(id) finds it.</summary>
		public static T SetId<T>(this T t, object id) where T : Tween
		{
			t.id = id;
			return t;
		}

		/// <summary>Plays the tween <paramref name="loops"/> times (-1: endlessly; 0 counts as 1), restarting each time.</summary>
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loopType = loopType;
			return t.SetLoops(loops);
		}

		/// <summary>The duration given becomes a speed in units (or degrees) per second.</summary>
		public static T SetSpeedBased<T>(this T t, bool isSpeedBased) where T : Tween
		{
			t.isSpeedBased = isSpeedBased;
			return t;
		}

		/// <summary>True: the tween runs on unscaled time, so it moves while the time scale is 0.</summary>
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			t.isIndependentUpdate = isIndependentUpdate;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onKill = action;
			return t;
		}

		/// <summary>Adds <paramref name="t"/> at the end of the sequence.</summary>
		public static Sequence Append(this Sequence s, Tween t)
		{
			s.Insert(t, s.duration);
			return s;
		}

		/// <summary>Adds <paramref name="t"/> at the start of the last added tween.</summary>
		public static Sequence Join(this Sequence s, Tween t)
		{
			s.Insert(t, s.LastStart);
			return s;
		}
	}

	/// <summary>Control of a created tween.</summary>
	public static class TweenExtensions
	{
		/// <summary>True while the tween is alive (neither completed with auto-kill nor killed).</summary>
		public static bool IsActive(this Tween t)
		{
			return t != null && t.active;
		}

		public static void Kill(this Tween t)
		{
			t.Kill(false);
		}

		/// <summary>Tweens play from creation; Play returns the tween for further chaining.</summary>
		public static T Play<T>(this T t) where T : Tween
		{
			return t;
		}
	}

	/// <summary>Tweens of a Transform, with the Transform as their target.</summary>
	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			Tweener t = DOTween.To(() => target.position, v => target.position = snapping ? Snap(v) : v, endValue, duration);
			t.target = target;
			return t;
		}

		/// <summary>
		/// Turns to the Euler angles <paramref name="endValue"/>: Fast takes the shortest way on each
		/// axis, FastBeyond360 the whole difference (so 720 more turns twice).
		/// </summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			Func<Vector3, Vector3, Vector3> change = (s, e) => mode == RotateMode.Fast ? new Vector3(Wrap(e.x - s.x), Wrap(e.y - s.y), Wrap(e.z - s.z)) : e - s;
			Tweener t = new TweenerCore<Vector3>(() => target.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration,
				(s, e, f) => s + change(s, e) * f, (s, e) => Vector3.Distance(s, s + change(s, e)));
			t.target = target;
			return t;
		}

		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false)
		{
			Tweener t = DOTween.Shake(() => target.localPosition, v => target.localPosition = snapping ? Snap(v) : v, duration, strength, vibrato, randomness, false);
			t.target = target;
			return t;
		}

		private static float Wrap(float angle)
		{
			angle %= 360f;
			return angle > 180f ? angle - 360f : angle < -180f ? angle + 360f : angle;
		}

		private static Vector3 Snap(Vector3 v)
		{
			return new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
		}
	}
}

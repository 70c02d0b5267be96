// Stand-in for DOTween (DG.Tweening): settings, control and Transform shortcuts of tweens.
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>Chained settings of a tween, set before it starts.</summary>
	public static class TweenSettingsExtensions
	{
		/// <summary>Tweens already die when they complete; SetAutoKill returns the tween for further chaining.</summary>
		public static T SetAutoKill<T>(this T t) where T : Tween
		{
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

		/// <summary>Plays the tween <paramref name="loops"/> times (1 or more), restarting each time.</summary>
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			t.loops = loops;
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
			return t.active;
		}

		public static void Kill(this Tween t)
		{
			t.Kill();
		}

		/// <summary>Tweens play from creation; Play returns the tween for further chaining.</summary>
		public static T Play<T>(this T t) where T : Tween
		{
			return t;
		}
	}

	/// <summary>Tweens of a Transform.</summary>
	public static class ShortcutExtensions
	{
		/// <summary>Moves to <paramref name="endValue"/>; no caller snaps, so <paramref name="snapping"/> is not applied.</summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.To(() => target.position, v => target.position = v, endValue, duration);
		}

		/// <summary>
		/// Turns to the Euler angles <paramref name="endValue"/> through the whole difference (so 720
		/// more turns twice), as <see cref="RotateMode.FastBeyond360"/> does.
		/// </summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
		{
			return DOTween.To(() => target.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration);
		}

		/// <summary>Shakes the local position; no caller snaps, so <paramref name="snapping"/> is not applied.</summary>
		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool snapping)
		{
			return DOTween.Shake(() => target.localPosition, v => target.localPosition = v, duration, strength, vibrato, randomness, false);
		}
	}
}

// Stand-in for DOTween (DG.Tweening): the static entry point and the tween list.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Creates tweens and keeps the running ones. They advance in the Update of a DOTweenComponent
	/// (made by Init or on first use); an engine reset drops them all.
	/// </summary>
	public static class DOTween
	{
		private static readonly List<Tween> s_Tweens = new List<Tween>();
		private static DOTweenComponent s_Updater;

		static DOTween()
		{
			Engine.Resetting += Clear;
		}

		/// <summary>Creates the updater component if there is none.</summary>
		public static void Init()
		{
			if (s_Updater == null)
			{
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				s_Updater = go.AddComponent<DOTweenComponent>();
			}
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return new TweenerCore<float>(getter, setter, endValue, duration, (s, e, f) => s + (e - s) * f, null);
		}

		public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return new TweenerCore<int>(getter, setter, endValue, duration, (s, e, f) => (int)Math.Round(s + (e - s) * f), null);
		}

		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return new TweenerCore<Vector3>(getter, setter, endValue, duration, (s, e, f) => s + (e - s) * f, Vector3.Distance);
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return new TweenerCore<Color>(getter, setter, endValue, duration, (s, e, f) => new Color(s.r + (e.r - s.r) * f, s.g + (e.g - s.g) * f, s.b + (e.b - s.b) * f, s.a + (e.a - s.a) * f), null);
		}

		/// <summary>Tweens only the alpha of a colour to <paramref name="endValue"/>.</summary>
		public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
		{
			return new TweenerCore<Color>(getter, setter, new Color(0f, 0f, 0f, endValue), duration, (s, e, f) => new Color(s.r, s.g, s.b, s.a + (e.a - s.a) * f), null);
		}

		/// <summary>
		/// Shakes a Vector3 around its start value: <paramref name="vibrato"/> moves a second in
		/// random directions (<paramref name="randomness"/>: 0 = straight back and forth, 180 = any
		/// way), fading from <paramref name="strength"/> to nothing, ending at the start value.
		/// </summary>
		public static Tweener Shake(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, float strength, int vibrato, float randomness, bool ignoreZAxis)
		{
			return Shake(getter, setter, duration, new Vector3(strength, strength, strength), vibrato, randomness, ignoreZAxis);
		}

		internal static Tweener Shake(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Vector3 strength, int vibrato, float randomness, bool ignoreZAxis)
		{
			int count = Math.Max(2, (int)(vibrato * duration));
			Vector3[] points = new Vector3[count + 1];
			Vector3 dir = RandomDirection(ignoreZAxis);
			float mix = Mathf.Clamp01(randomness / 180f);
			for (int i = 1; i < count; i++)
			{
				dir = (dir * -(1f - mix) + RandomDirection(ignoreZAxis) * mix).normalized;
				float fade = 1f - (float)i / count;
				points[i] = new Vector3(dir.x * strength.x, dir.y * strength.y, dir.z * strength.z) * fade;
			}
			Tweener t = new TweenerCore<Vector3>(getter, setter, new Vector3(0f, 0f, 0f), duration, (s, e, f) =>
			{
				float at = f * count;
				int i = Math.Min((int)at, count - 1);
				return s + points[i] + (points[i + 1] - points[i]) * (at - i);
			}, null);
			t.ease = Ease.Linear;
			return t;
		}

		public static Sequence Sequence()
		{
			return new Sequence();
		}

		/// <summary>
		/// Kills every running tween whose id is <paramref name="targetOrId"/> where it stands
		/// (the game passes <paramref name="complete"/> false).
		/// </summary>
		public static void Kill(object targetOrId, bool complete)
		{
			foreach (Tween t in s_Tweens.ToArray())
			{
				if (t.active && Equals(t.id, targetOrId))
				{
					t.Kill();
				}
			}
		}

		internal static void Register(Tween t)
		{
			Init();
			s_Tweens.Add(t);
		}

		internal static void Unregister(Tween t)
		{
			s_Tweens.Remove(t);
		}

		/// <summary>
		/// One frame: each running tween advances by the scaled or (independent update) unscaled
		/// delta. A tween whose getter or setter throws is killed, as DOTween's safe mode does.
		/// </summary>
		internal static void Update(float deltaTime, float unscaledDeltaTime)
		{
			foreach (Tween t in s_Tweens.ToArray())
			{
				if (!t.active)
				{
					continue;
				}
				try
				{
					t.Goto(t.elapsed + (t.isIndependentUpdate ? unscaledDeltaTime : deltaTime));
				}
				catch (Exception e)
				{
					Debug.LogWarning("DOTween: a tween target failed and the tween is killed: " + e.Message);
					t.Kill();
				}
			}
			s_Tweens.RemoveAll(t => !t.active);
		}

		private static void Clear()
		{
			foreach (Tween t in s_Tweens)
			{
				t.active = false;
			}
			s_Tweens.Clear();
			s_Updater = null;
		}

		private static Vector3 RandomDirection(bool ignoreZAxis)
		{
			return new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), ignoreZAxis ? 0f : UnityEngine.Random.Range(-1f, 1f)).normalized;
		}
	}
}

// Stand-in for DOTween (DG.Tweening): the tween base class.
using System;

namespace DG.Tweening
{
	/// <summary>
	/// A tween or sequence: its settings, loops and callbacks. It reads its start value on its first
	/// update and advances on the frames of the DOTween updater until it completes or is killed.
	/// </summary>
	public abstract class Tween
	{
		internal object id;
		internal bool isIndependentUpdate;
		internal bool isSpeedBased;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal TweenCallback onKill;
		internal bool active = true;
		internal bool isSequenced;
		internal bool startedUp;
		internal bool completed;
		/// <summary>Length of one loop in seconds (the speed while a speed-based tween has not started).</summary>
		internal float duration;
		/// <summary>Seconds played so far, over all loops.</summary>
		internal float elapsed;

		/// <summary>Length of all loops.</summary>
		internal float FullDuration
		{
			get { return duration * loops; }
		}

		/// <summary>Reads the start values (and works out a speed-based duration).</summary>
		internal abstract void Startup();

		/// <summary>Shows the state at <paramref name="position"/> seconds into one loop.</summary>
		internal abstract void Apply(float position);

		/// <summary>
		/// Moves the tween to <paramref name="time"/> seconds over all its loops; at the end of the last
		/// loop it runs OnComplete once and, when it is not inside a sequence, dies.
		/// </summary>
		internal void Goto(float time)
		{
			if (!startedUp)
			{
				startedUp = true;
				Startup();
			}
			elapsed = time;
			bool done = time >= FullDuration;
			float position = 0f;
			int loop = 0;
			if (done)
			{
				position = duration;
				loop = loops - 1;
			}
			else if (duration > 0f)
			{
				loop = (int)(time / duration);
				position = time - loop * duration;
			}
			if (loopType == LoopType.Yoyo && loop % 2 == 1)
			{
				position = duration - position;
			}
			Apply(position);
			if (done && !completed)
			{
				completed = true;
				if (onComplete != null)
				{
					onComplete();
				}
				if (!isSequenced)
				{
					Kill();
				}
			}
		}

		/// <summary>Stops the tween for good where it stands and runs OnKill.</summary>
		internal virtual void Kill()
		{
			if (!active)
			{
				return;
			}
			active = false;
			if (onKill != null)
			{
				onKill();
			}
		}

		/// <summary>The eased share (0 to 1, OutBack overshoots) of a linear share.</summary>
		internal static float Evaluate(Ease ease, float f)
		{
			switch (ease)
			{
				case Ease.Linear:
					return f;
				case Ease.OutSine:
					return (float)Math.Sin(f * Math.PI / 2);
				case Ease.InOutQuad:
					return f < 0.5f ? 2f * f * f : 1f - (2f - 2f * f) * (2f - 2f * f) / 2f;
				case Ease.OutBack:
					float b = f - 1f;
					return 1f + 2.70158f * b * b * b + 1.70158f * b * b;
				default:
					return 1f - (1f - f) * (1f - f);
			}
		}
	}

	/// <summary>A tween of one value from its start to an end value.</summary>
	public abstract class Tweener : Tween
	{
	}

	/// <summary>
	/// A tween of a value of type <typeparamref name="T"/> through a getter and a setter, with the
	/// type's interpolation and (for speed-based tweens) distance.
	/// </summary>
	internal sealed class TweenerCore<T> : Tweener
	{
		private readonly Core.DOGetter<T> m_Getter;
		private readonly Core.DOSetter<T> m_Setter;
		private readonly Func<T, T, float, T> m_Lerp;
		private readonly Func<T, T, float> m_Distance;
		private readonly T m_End;
		private T m_Start;

		internal TweenerCore(Core.DOGetter<T> getter, Core.DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, float> distance)
		{
			m_Getter = getter;
			m_Setter = setter;
			m_End = endValue;
			m_Lerp = lerp;
			m_Distance = distance;
			this.duration = duration;
			DOTween.Register(this);
		}

		internal override void Startup()
		{
			m_Start = m_Getter();
			if (isSpeedBased && m_Distance != null)
			{
				duration = duration > 0f ? m_Distance(m_Start, m_End) / duration : 0f;
			}
		}

		internal override void Apply(float position)
		{
			float f = duration > 0f ? position / duration : 1f;
			m_Setter(m_Lerp(m_Start, m_End, Evaluate(ease, f)));
		}
	}
}

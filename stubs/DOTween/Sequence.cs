// Stand-in for DOTween (DG.Tweening): sequences of tweens.
using System.Collections.Generic;

namespace DG.Tweening
{
	/// <summary>
	/// Tweens placed on one time line: each starts at its offset, reads its start value when the
	/// sequence reaches it and is driven by the sequence, not on its own.
	/// </summary>
	public sealed class Sequence : Tween
	{
		private readonly List<Tween> m_Tweens = new List<Tween>();
		private readonly List<float> m_Starts = new List<float>();

		internal Sequence()
		{
			DOTween.Register(this);
		}

		/// <summary>Places <paramref name="t"/> at <paramref name="at"/> seconds and takes it off the updater.</summary>
		internal void Insert(Tween t, float at)
		{
			DOTween.Unregister(t);
			t.isSequenced = true;
			m_Tweens.Add(t);
			m_Starts.Add(at);
			LastStart = at;
			if (at + t.FullDuration > duration)
			{
				duration = at + t.FullDuration;
			}
		}

		/// <summary>Where the last placed tween starts (Join places the next one there too).</summary>
		internal float LastStart { get; private set; }

		internal override void Startup()
		{
		}

		internal override void Apply(float position)
		{
			for (int i = 0; i < m_Tweens.Count; i++)
			{
				Tween t = m_Tweens[i];
				float local = position - m_Starts[i];
				if (!t.active || (local < 0f && !t.startedUp) || (t.completed && local >= t.FullDuration))
				{
					continue;
				}
				t.Goto(local < 0f ? 0f : local > t.FullDuration ? t.FullDuration : local);
			}
		}

		internal override void Kill()
		{
			base.Kill();
			foreach (Tween t in m_Tweens)
			{
				t.active = false;
			}
		}
	}
}

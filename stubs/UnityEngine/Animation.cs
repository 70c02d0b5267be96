// Stand-in for the Unity engine (UnityEngine): Animator, ParticleSystem, Rigidbody (state only: nothing is animated or simulated).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Keeps its float parameters and triggers by name; no animation runs.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
		readonly List<string> m_triggers = new List<string>();

		public float GetFloat(string name)
		{
			float v;
			return m_floats.TryGetValue(name, out v) ? v : 0f;
		}

		public void SetFloat(string name, float value)
		{
			m_floats[name] = value;
		}

		/// <summary>Sets the trigger; it stays set (no state machine consumes it).</summary>
		public void SetTrigger(string name)
		{
			if (!m_triggers.Contains(name))
				m_triggers.Add(name);
		}
	}

	/// <summary>A particle effect: plays from Play until Stop; nothing is drawn.</summary>
	public class ParticleSystem : Component
	{
		bool m_playing;

		public bool isPlaying { get { return m_playing; } }

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem p in Targets(withChildren))
				p.m_playing = true;
		}

		public void Stop(bool withChildren = true)
		{
			foreach (ParticleSystem p in Targets(withChildren))
				p.m_playing = false;
		}

		ParticleSystem[] Targets(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		}
	}

	/// <summary>A physics body: keeps its settings; there is no simulation.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
	}
}

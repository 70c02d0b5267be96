// Stand-in for the Unity engine (UnityEngine): Animator, ParticleSystem, Rigidbody (state only: nothing is animated or simulated).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Keeps its float parameters by name; no animation runs.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();

		public float GetFloat(string name)
		{
			float v;
			return m_floats.TryGetValue(name, out v) ? v : 0f;
		}

		public void SetFloat(string name, float value)
		{
			m_floats[name] = value;
		}

		/// <summary>No state machine runs, so a trigger has no effect.</summary>
		public void SetTrigger(string name)
		{
		}
	}

	/// <summary>A particle effect: Play and Stop act on it and on the effects of its children; nothing is drawn.</summary>
	public class ParticleSystem : Component
	{
		bool m_playing;

		public bool isPlaying { get { return m_playing; } }

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
				p.m_playing = true;
		}

		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
				p.m_playing = false;
		}
	}

	/// <summary>A physics body: keeps its settings; there is no simulation.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
	}
}

// Stand-in for the Unity engine (UnityEngine): Animator, ParticleSystem, Rigidbody (state only: nothing is animated or simulated).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Keeps its parameters (floats, ints, bools, triggers) by name; no animation runs.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
		readonly Dictionary<string, int> m_ints = new Dictionary<string, int>();
		readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
		public float speed = 1f;

		public float GetFloat(string name) { float v; return m_floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetFloat(string name, float value) { m_floats[name] = value; }
		public int GetInteger(string name) { int v; return m_ints.TryGetValue(name, out v) ? v : 0; }
		public void SetInteger(string name, int value) { m_ints[name] = value; }
		public bool GetBool(string name) { bool v; return m_bools.TryGetValue(name, out v) && v; }
		public void SetBool(string name, bool value) { m_bools[name] = value; }
		/// <summary>A trigger is a bool that stays set until ResetTrigger (no state machine consumes it).</summary>
		public void SetTrigger(string name) { m_bools[name] = true; }
		public void ResetTrigger(string name) { m_bools[name] = false; }
	}

	/// <summary>A particle effect: plays for its duration (or until Stop when looping); nothing is drawn.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		bool m_playing;
		bool m_paused;
		float m_start;

		public bool isPlaying { get { return m_playing && !m_paused && (loop || Time.time - m_start < duration); } }
		public bool isPaused { get { return m_paused; } }
		public bool isStopped { get { return !m_playing || (!loop && Time.time - m_start >= duration); } }

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem p in Targets(withChildren))
			{
				if (!p.m_paused || !p.m_playing)
					p.m_start = Time.time;
				p.m_playing = true;
				p.m_paused = false;
			}
		}

		public void Stop(bool withChildren = true)
		{
			foreach (ParticleSystem p in Targets(withChildren))
				p.m_playing = false;
		}

		public void Pause(bool withChildren = true)
		{
			foreach (ParticleSystem p in Targets(withChildren))
				p.m_paused = true;
		}

		public void Clear(bool withChildren = true)
		{
		}

		ParticleSystem[] Targets(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		}
	}

	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2
	}

	/// <summary>A physics body: keeps its settings and velocity; there is no simulation that moves it.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		/// <summary>Changes the velocity as the force would over one physics step.</summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic)
				return;
			if (mode == ForceMode.Force)
				velocity += force * Time.fixedDeltaTime / mass;
			else if (mode == ForceMode.Acceleration)
				velocity += force * Time.fixedDeltaTime;
			else if (mode == ForceMode.Impulse)
				velocity += force / mass;
			else
				velocity += force;
		}

		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			AddForce(new Vector3(x, y, z), mode);
		}
	}
}

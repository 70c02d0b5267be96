// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, its life cycle and coroutines.
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Base of script components. The engine finds Awake, OnEnable, Start, Update, LateUpdate, OnDisable,
	/// OnDestroy and other messages by name, at any access level, and calls them as Unity orders them.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;
		/// <summary>Last announced enabled state (OnEnable sent, OnDisable not yet).</summary>
		internal bool m_on;

		/// <summary>Brings the messages up to date with the object's live state and the enabled flag.</summary>
		internal void SyncState()
		{
			GameObject go = m_gameObject;
			if (go == null || m_destroyed)
				return;
			if (!go.m_on)
			{
				if (m_on)
				{
					m_on = false;
					Engine.Call(this, "OnDisable");
				}
				return;
			}
			if (!m_awoken)
			{
				m_awoken = true;
				Engine.Call(this, "Awake");
				if (m_destroyed || !go.m_on)
					return;
			}
			if (m_enabled != m_on)
			{
				m_on = m_enabled;
				Engine.Call(this, m_on ? "OnEnable" : "OnDisable");
			}
		}

		/// <summary>Starts a coroutine: it runs to its first yield at once (not on an inactive object).</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
				return null;
			if (m_gameObject == null || !m_gameObject.m_on)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine);
			Engine.AddCoroutine(co);
			co.Step();
			return co;
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this);
		}
	}
}

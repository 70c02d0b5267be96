// Stand-in for the Unity engine (UnityEngine): coroutines and the yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	/// <summary>Resumes the coroutine once this many seconds of game (scaled) time have passed.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}

	/// <summary>Resumes the coroutine at the end of the frame, after LateUpdate.</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>
	/// A running coroutine: its enumerator and what it waits for.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		readonly IEnumerator m_routine;
		internal bool m_done;
		object m_wait;
		int m_frame;
		int m_end;
		float m_until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_routine = routine;
		}

		/// <summary>True when what it waits for has come (frame, time).</summary>
		internal bool Ready(bool endOfFrame)
		{
			if (m_wait is WaitForEndOfFrame)
				return endOfFrame && Engine.s_endCount > m_end;
			if (endOfFrame || Time.frameCount <= m_frame)
				return false;
			if (m_wait is WaitForSeconds)
				return Time.time >= m_until;
			return true;
		}

		/// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
		internal void Step()
		{
			bool more;
			try
			{
				more = m_routine.MoveNext();
			}
			catch (Exception e)
			{
				m_done = true;
				Debug.LogException(e, m_owner);
				return;
			}
			if (!more)
			{
				m_done = true;
				return;
			}
			object y = m_routine.Current;
			m_wait = y;
			m_frame = Time.frameCount;
			m_end = Engine.s_endCount;
			if (y is WaitForSeconds)
				m_until = Time.time + ((WaitForSeconds)y).m_seconds;
		}
	}
}

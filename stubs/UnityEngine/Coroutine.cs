// Stand-in for the Unity engine (UnityEngine): coroutines and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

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
	/// A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits for.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done;
		object m_wait;
		int m_frame;
		int m_end;
		float m_until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_stack.Push(routine);
		}

		internal bool Waits(Coroutine other)
		{
			return m_wait == other;
		}

		internal bool waitsForEndOfFrame { get { return m_wait is WaitForEndOfFrame; } }

		/// <summary>True when what it waits for has come (frame, time, inner coroutine, async operation).</summary>
		internal bool Ready(bool endOfFrame)
		{
			if (waitsForEndOfFrame)
				return endOfFrame && Engine.s_endCount > m_end;
			if (endOfFrame || Time.frameCount <= m_frame)
				return false;
			if (m_wait is WaitForSeconds)
				return Time.time >= m_until;
			if (m_wait is Coroutine)
				return ((Coroutine)m_wait).m_done;
			if (m_wait is AsyncOperation)
				return ((AsyncOperation)m_wait).isDone;
			return true;
		}

		/// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
		internal void Step()
		{
			while (!m_done)
			{
				if (m_stack.Count == 0)
				{
					m_done = true;
					Engine.ResumeWaiters(this);
					return;
				}
				IEnumerator top = m_stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					m_done = true;
					Debug.LogException(e, m_owner);
					return;
				}
				if (!more)
				{
					m_stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					m_stack.Push((IEnumerator)y);
					continue;
				}
				m_wait = y;
				m_frame = Time.frameCount;
				m_end = Engine.s_endCount;
				if (y is WaitForSeconds)
					m_until = Time.time + ((WaitForSeconds)y).m_seconds;
				return;
			}
		}
	}
}

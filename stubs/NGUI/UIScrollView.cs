// Stand-in for NGUI: UIScrollView.
using UnityEngine;

/// <summary>A scrolled area; its content scrolls by moving this object from where it started.</summary>
public class UIScrollView : MonoBehaviour
{
	private Vector3 m_Start;
	private bool m_HasStart;

	private void Awake()
	{
		Remember();
	}

	/// <summary>Scrolls back to the start: the position the view had when it woke.</summary>
	public void ResetPosition()
	{
		Remember();
		transform.localPosition = m_Start;
	}

	private void Remember()
	{
		if (!m_HasStart)
		{
			m_HasStart = true;
			m_Start = transform.localPosition;
		}
	}
}

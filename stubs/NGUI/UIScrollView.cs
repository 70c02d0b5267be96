// Stand-in for NGUI: UIScrollView.
using UnityEngine;

/// <summary>A scrolled area; its content scrolls by moving this object from where it started.</summary>
public class UIScrollView : MonoBehaviour
{
	private Vector3 m_Start;

	private void Awake()
	{
		m_Start = transform.localPosition;
	}

	/// <summary>Scrolls back to the start: the position the view had when it woke.</summary>
	public void ResetPosition()
	{
		transform.localPosition = m_Start;
	}
}

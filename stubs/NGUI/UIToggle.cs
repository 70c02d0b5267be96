// Stand-in for NGUI: UIToggle.
using UnityEngine;

/// <summary>A check box or option button holding its on/off state.</summary>
public class UIToggle : MonoBehaviour
{
	private bool m_Value;

	public bool value
	{
		get { return m_Value; }
		set { m_Value = value; }
	}
}

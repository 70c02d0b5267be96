// Stand-in for NGUI: UIPanel.
using UnityEngine;

/// <summary>A panel holding widgets; its alpha (0 to 1) is its own and leaves the widgets' alpha as it is.</summary>
public class UIPanel : UIRect
{
	private float m_Alpha = 1f;

	public override float alpha
	{
		get { return m_Alpha; }
		set { m_Alpha = Mathf.Clamp01(value); }
	}
}

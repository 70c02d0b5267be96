// Stand-in for NGUI: UIBasicSprite.
using UnityEngine;

/// <summary>A sprite widget with a fill amount (0 to 1) for filled sprites such as cool-down bars.</summary>
public abstract class UIBasicSprite : UIWidget
{
	private float m_FillAmount = 1f;

	public float fillAmount
	{
		get { return m_FillAmount; }
		set { m_FillAmount = Mathf.Clamp01(value); }
	}
}

// Stand-in for NGUI: UIProgressBar and UISlider.
using UnityEngine;

/// <summary>A bar showing a value from 0 to 1 over its background widget.</summary>
public class UIProgressBar : MonoBehaviour
{
	public UIWidget backgroundWidget;
	private float m_Value = 1f;

	public float value
	{
		get { return m_Value; }
		set { m_Value = Mathf.Clamp01(value); }
	}
}

/// <summary>A progress bar the player can drag.</summary>
public class UISlider : UIProgressBar
{
}

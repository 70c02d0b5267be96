// Stand-in for NGUI: TypewriterEffect.
using UnityEngine;

/// <summary>
/// Types its label's text in, <see cref="charsPerSecond"/> characters a second on unscaled time,
/// starting when enabled or reset; the first character shows at once.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;

	private UILabel m_Label;
	private string m_FullText = string.Empty;
	private float m_StartTime;
	private bool m_Reset = true;
	private bool m_Active;

	/// <summary>True while characters are still to come.</summary>
	public bool isActive
	{
		get { return m_Active; }
	}

	private void OnEnable()
	{
		m_Reset = true;
		m_Active = true;
	}

	/// <summary>Finishes the text being typed, then types the label's current text from the start.</summary>
	public void ResetToBeginning()
	{
		Finish();
		m_Reset = true;
		m_Active = true;
		Update();
	}

	/// <summary>Shows the whole text at once and stops typing.</summary>
	public void Finish()
	{
		if (!m_Active)
		{
			return;
		}
		m_Active = false;
		if (!m_Reset)
		{
			m_Label.text = m_FullText;
		}
	}

	private void Update()
	{
		if (!m_Active)
		{
			return;
		}
		if (m_Reset)
		{
			m_Reset = false;
			m_Label = GetComponent<UILabel>();
			m_FullText = m_Label.text;
			m_StartTime = Time.unscaledTime;
		}
		int offset = System.Math.Min(m_FullText.Length, 1 + (int)((Time.unscaledTime - m_StartTime) * charsPerSecond + 0.001f));
		m_Label.text = m_FullText.Substring(0, offset);
		if (offset >= m_FullText.Length)
		{
			m_Active = false;
		}
	}
}

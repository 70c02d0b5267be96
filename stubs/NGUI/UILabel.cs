// Stand-in for NGUI: UILabel.
/// <summary>A text widget; null text reads back as empty.</summary>
public class UILabel : UIWidget
{
	private string m_Text = string.Empty;

	public string text
	{
		get { return m_Text; }
		set { m_Text = value ?? string.Empty; }
	}
}

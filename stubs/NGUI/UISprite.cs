// Stand-in for NGUI: UISprite.
/// <summary>A sprite from an atlas, named by its sprite name.</summary>
public class UISprite : UIBasicSprite
{
	private string m_SpriteName;

	public string spriteName
	{
		get { return m_SpriteName; }
		set { m_SpriteName = value; }
	}
}

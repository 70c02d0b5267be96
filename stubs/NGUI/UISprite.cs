// Stand-in for NGUI: UISprite.
/// <summary>A sprite from an atlas, named by its sprite name.</summary>
public class UISprite : UIBasicSprite
{
	public string spriteName { get; set; }
}

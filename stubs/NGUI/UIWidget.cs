// Stand-in for NGUI: UIWidget.
using UnityEngine;

/// <summary>A drawable UI element: it keeps its colour (alpha is the colour's alpha) and width.</summary>
public class UIWidget : UIRect
{
	private Color m_Color = new Color(1f, 1f, 1f, 1f);

	public Color color
	{
		get { return m_Color; }
		set { m_Color = value; }
	}

	public override float alpha
	{
		get { return m_Color.a; }
		set { m_Color.a = value; }
	}

	public int width { get; set; } = 100;

	/// <summary>Snaps the local position to whole pixels and the local scale to 1 (keeping its sign).</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), Mathf.RoundToInt(pos.z));
		Vector3 scale = transform.localScale;
		transform.localScale = new Vector3(scale.x < 0f ? -1f : 1f, scale.y < 0f ? -1f : 1f, 1f);
	}
}

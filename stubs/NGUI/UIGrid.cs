// Stand-in for NGUI: UIGrid.
using UnityEngine;

/// <summary>Lays its active children out in cells, in hierarchy order.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Cells per row; 0 puts them all on one row.</summary>
	public int maxPerLine;

	/// <summary>
	/// Places the active children from the grid's origin, rightwards then down, keeping each
	/// child's z. Inactive children take no cell.
	/// </summary>
	public void Reposition()
	{
		int x = 0;
		int y = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf)
			{
				continue;
			}
			float z = child.localPosition.z;
			child.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				y++;
			}
		}
	}
}

// Stand-in for NGUI: UIGrid.
using UnityEngine;

/// <summary>Lays its active children out in one row of cells, in hierarchy order.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	/// <summary>
	/// Places the active children from the grid's origin rightwards, keeping each child's z.
	/// Inactive children take no cell.
	/// </summary>
	public void Reposition()
	{
		int x = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf)
			{
				continue;
			}
			float z = child.localPosition.z;
			child.localPosition = new Vector3(cellWidth * x, 0f, z);
			x++;
		}
	}
}

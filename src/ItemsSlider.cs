using UnityEngine;

/// <summary>
/// Pages through a row of pages (the chapters of the map screen): the content moves so the chosen
/// page is in view, and the arrows show only where there is a page to go to.
/// </summary>
public class ItemsSlider : MonoBehaviour
{
	public Transform content;
	public float pageWidth = 1024f;
	public GameObject arrowPrevious;
	public GameObject arrowNext;

	private Vector3 origin;
	private bool hasOrigin;

	/// <summary>
	/// Shows page index (from 0, kept within the count pages).
	/// </summary>
	public void Show(int index, int count)
	{
		if (!hasOrigin)
		{
			origin = content.localPosition;
			hasOrigin = true;
		}
		int page = Mathf.Clamp(index, 0, Mathf.Max(0, count - 1));
		content.localPosition = origin - new Vector3(pageWidth * page, 0f, 0f);

		if (arrowPrevious)
			arrowPrevious.SetActive(page > 0);
		if (arrowNext)
			arrowNext.SetActive(page < count - 1);
	}
}

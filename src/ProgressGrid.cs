using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of cells that shows a whole number (the stamina bar): the first value cells are lit,
/// the others dimmed. Cells are clones of a template sprite, one spacing apart.
/// </summary>
public class ProgressGrid : MonoBehaviour
{
	public UISprite cellTemplate;
	public Vector3 spacing = new Vector3(24f, 0f, 0f);
	public float emptyAlpha = 0f;

	private readonly List<UISprite> cells = new List<UISprite>();
	private int target;
	private float shown;
	private float speed;

	/// <summary>
	/// The value shown once the running tween ends.
	/// </summary>
	public int value
	{
		get { return target; }
	}

	/// <summary>
	/// Builds count cells, replacing those of an earlier call.
	/// </summary>
	public void Initialize(int count)
	{
		foreach (UISprite cell in cells)
		{
			if (cell)
				Destroy(cell.gameObject);
		}
		cells.Clear();

		cellTemplate.gameObject.SetActive(false);
		for (int i = 0; i < count; i++)
		{
			UISprite cell = Instantiate(cellTemplate);
			cell.name = i.ToString();
			cell.transform.parent = cellTemplate.transform.parent;
			cell.transform.localPosition = cellTemplate.transform.localPosition + spacing * i;
			cell.transform.localRotation = cellTemplate.transform.localRotation;
			cell.transform.localScale = cellTemplate.transform.localScale;
			cell.gameObject.SetActive(true);
			cells.Add(cell);
		}
		Refresh();
	}

	/// <summary>
	/// Lights or dims the cells one by one until value cells are lit, over duration real seconds;
	/// 0 shows it at once.
	/// </summary>
	public void Tween(float duration, int value)
	{
		target = value;
		float distance = Mathf.Abs(target - shown);
		if (duration <= 0f || distance <= 0f)
		{
			shown = target;
			speed = 0f;
		}
		else
			speed = distance / duration;
		Refresh();
	}

	void Update()
	{
		if (speed <= 0f)
			return;
		shown = Mathf.MoveTowards(shown, target, speed * TimeManager.DeltaTime(false));
		if (shown == target)
			speed = 0f;
		Refresh();
	}

	private void Refresh()
	{
		int lit = Mathf.FloorToInt(shown);
		for (int i = 0; i < cells.Count; i++)
			cells[i].alpha = i < lit ? 1f : emptyAlpha;
	}
}

using UnityEngine;

/// <summary>
/// The treasure box model shown by UITreasureBox: Draw puts a closed box under this object,
/// OpenTreasureBox plays its opening and then closes the popup, Purge removes it.
/// </summary>
public class TreasureBoxModel : MonoBehaviour
{
	/// <summary>
	/// Prefab under Resources/Prefabs; its Animator plays the opening once enabled.
	/// </summary>
	public string prefabName = "TreasureBox";
	public Vector3 modelScale = new Vector3(100f, 100f, 100f);
	public Vector3 modelPosition = new Vector3(0f, -50f, 0f);
	/// <summary>
	/// Real seconds from opening until the popup closes.
	/// </summary>
	public float closeDelay = 1.5f;

	private UITreasureBox owner;
	private GameObject model;
	private PCT closing;

	/// <summary>
	/// Replaces any drawn box with a new closed one for box. Without the prefab no model shows,
	/// and the box still opens and closes.
	/// </summary>
	public void Draw(UITreasureBox box)
	{
		Purge();
		owner = box;

		GameObject prefab = Resources.Load<GameObject>(string.Format("Prefabs/{0}", prefabName));
		model = (!prefab) ? null : GameObjectUtils.Instantiate(prefab);
		if (model)
		{
			model.transform.parent = transform;
			model.transform.localScale = modelScale;
			model.transform.localPosition = modelPosition;
			vp_Layer.Set(model, UIMapState.UIModelLayer, true);
			Animator animator = model.GetComponent<Animator>();
			if (animator)
				animator.enabled = false;
			model.SetActive(true);
		}
	}

	/// <summary>
	/// Opens the drawn box and closes the popup closeDelay seconds later.
	/// </summary>
	public void OpenTreasureBox()
	{
		if (owner == null || closing != null)
			return;
		if (model)
		{
			Animator animator = model.GetComponent<Animator>();
			if (animator)
				animator.enabled = true;
		}
		UITreasureBox box = owner;
		closing = PersistentCoroutine.Timer(closeDelay, () => {
			closing = null;
			box.closeBox();
		});
		closing.Start();
	}

	/// <summary>
	/// Removes the drawn box and cancels a pending close.
	/// </summary>
	public void Purge()
	{
		if (closing != null)
		{
			closing.Close();
			closing = null;
		}
		if (model)
			Destroy(model);
		model = null;
		owner = null;
	}
}

using UnityEngine;

/// <summary>
/// A fruit (or bird) target of the fruit mode, with the data row it was spawned from.
/// </summary>
public class FruitInfo : MonoBehaviour
{
	/// <summary>
	/// The row this target was spawned from; its points are shown when the target is hit.
	/// </summary>
	public FruitData CurrentFruitData { get; set; }
}

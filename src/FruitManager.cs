using UnityEngine;

/// <summary>
/// The fruit mode's manager, one per fruit level: the bonus a hit bird shows and the multiplier shown
/// beside a hit fruit's points.
/// </summary>
public class FruitManager : MonoBehaviour
{
	public static FruitManager Instance { get; private set; }

	/// <summary>
	/// Points shown for hitting a bird.
	/// </summary>
	public float BirdHitAdd = 10f;

	/// <summary>
	/// Multiplier shown with a fruit's points in FruitTime levels.
	/// </summary>
	public float FruitHitAdd = 1f;

	/// <summary>
	/// A second manager in the scene removes itself.
	/// </summary>
	protected virtual void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(this);
			return;
		}
		Instance = this;
	}

	protected virtual void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}

using System;
using UnityEngine;

/// <summary>
/// Watches the elevator of the elevator level and raises OnElevatorFloorChange each time it
/// reaches another floor (floor 0 at groundHeight, one floor every floorHeight).
/// </summary>
public class ElevatorLevelManager : MonoBehaviour
{
	/// <summary>
	/// Static so floor displays anywhere in the level can listen.
	/// </summary>
	public static event Action<int> OnElevatorFloorChange;

	public Transform elevator;
	public float groundHeight;
	public float floorHeight = 4f;

	private int floor;

	void Update()
	{
		if (!elevator || floorHeight <= 0f)
			return;
		// A small tolerance, so stopping exactly at a floor counts as reaching it.
		int reached = Mathf.FloorToInt((elevator.position.y - groundHeight) / floorHeight + 0.001f);
		if (reached != floor)
		{
			floor = reached;
			if (OnElevatorFloorChange != null)
				OnElevatorFloorChange(floor);
		}
	}
}

/*
 * Shows the elevator floor on a TextMesh. It starts at 0 and updates on each floor-change event
 * until the component is destroyed.
 */
using UnityEngine;

public class ElevatorFloorText : MonoBehaviour {

    public TextMesh floorText;
    /// <summary>
    /// With "{0:0}", floor 3 is shown as "3".
    /// </summary>
    public string format = "{0:0}";

    void Start() {
        OnElevatorFloorChanged(0);

        ElevatorLevelManager.OnElevatorFloorChange += OnElevatorFloorChanged;
    }

    public void OnElevatorFloorChanged(int floor) {
        floorText.text = string.Format(format, floor);
    }

    void OnDestroy() {
        ElevatorLevelManager.OnElevatorFloorChange -= OnElevatorFloorChanged;
    }
}

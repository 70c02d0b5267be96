/*
 * Announces the STOP state to the host and its children, then finishes.
 */
using UnityEngine;

public class UIStop : UIBase {
    public override void OnEnter() {
        StateChange(UIState.STOP);
        Finish();
    }
}

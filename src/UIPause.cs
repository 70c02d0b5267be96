/*
 * Paused state of a UI host; it does nothing and finishes on entry.
 */
using UnityEngine;

public class UIPause : UIBase {
    public override void OnEnter() {
        Finish();
    }
}

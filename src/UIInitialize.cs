/*
 * At play time, adds a UIStateChange component to the host object if it has none; UIBase's
 * StateChange relies on it.
 */
using UnityEngine;

public class UIInitialize : UIBase {
    public override void Awake() {
        if (Application.isPlaying) {
            if (!Fsm.GameObject.GetComponent<UIStateChange>())
                Fsm.GameObject.AddComponent<UIStateChange>();
        }
    }
}

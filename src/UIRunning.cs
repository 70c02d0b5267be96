/*
 * Announces AWAKE when the host enters its running state and SLEEP when it leaves it.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class UIRunning : UIBase {
    public override void OnEnter() {
        StateChange(UIState.AWAKE);
        Finish();
    }
    public override void OnExit() {
        StateChange(UIState.SLEEP);
        Finish();
    }
}

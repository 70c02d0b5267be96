/*
 * Hides a UI host. It announces HIDE, clears the active-UI global for its type, plays the exit
 * tween chosen by TweenType and finishes when the tween completes. On exit it resumes the host
 * beneath it.
 */
using UnityEngine;

public class UIHide : UIBase {
    public override void OnEnter() {
        StateChange(UIState.HIDE);
        ActiveUI = null;
        switch (tweenType) {
            case TweenType.Special:
                // The special tween plays first; alpha drops to zero only after it ends.
                TweenSpecial.Play(false, () => {
                    Owner._TweenAlpha(false, 0);
                    Finish();
                });
                break;
            case TweenType.Alpha:
                Owner._TweenAlpha(false, 0.25f, Finish);
                break;
            case TweenType.Scale:
                Owner._TweenScale(false, 0.25f, Finish);
                break;
        }
    }

    public override void OnExit() {
        // A popup resumes the active minor UI if there is one, otherwise the major one; a minor UI
        // resumes the major one.
        switch (uiType) {
            case UIType.Minor:
                if (FSMs.ActiveFSM_Major)
                    FSMs.ActiveFSM_Major.SendEvent("UI_HOST/RESUME");
                break;
            case UIType.Popup:
                if (FSMs.ActiveFSM_Minor)
                    FSMs.ActiveFSM_Minor.SendEvent("UI_HOST/RESUME");
                else
                    if (FSMs.ActiveFSM_Major)
                        FSMs.ActiveFSM_Major.SendEvent("UI_HOST/RESUME");
                break;
        }
    }
}

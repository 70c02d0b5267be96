/*
 * Shows a UI host. It first pauses the UI beneath it, using the same order as UIHide's resume. It
 * then plays the entry tween chosen by TweenType and finishes when that ends, and SHOW is
 * announced on exit.
 */
using UnityEngine;

public class UIShow : UIBase {
    public override void OnEnter() {
        switch (uiType) {
            case UIType.Minor:
                if (FSMs.ActiveFSM_Major)
                    FSMs.ActiveFSM_Major.SendEvent("UI_HOST/PAUSE");
                break;
            case UIType.Popup:
                if (FSMs.ActiveFSM_Minor)
                    FSMs.ActiveFSM_Minor.SendEvent("UI_HOST/PAUSE");
                else
                    if (FSMs.ActiveFSM_Major)
                        FSMs.ActiveFSM_Major.SendEvent("UI_HOST/PAUSE");
                break;
        }
        switch (tweenType) {
            case TweenType.Special:
                // Alpha is set to shown with zero duration before the special tween runs.
                Owner._TweenAlpha(true, 0);
                TweenSpecial.Play(true, Finish);
                break;
            case TweenType.Alpha:
                Owner._TweenAlpha(true, 0.25f, Finish);
                break;
            case TweenType.Scale:
                Owner._TweenScale(true, 0.25f, Finish);
                break;
        }
    }

    public override void OnExit() {
        StateChange(UIState.SHOW);
    }
}

/*
 * Marks the owner as the active UI for its type, announces START, and resets the panel to the
 * starting pose for its tween. Alpha starts transparent at full scale; Scale starts opaque at zero
 * scale.
 */
using UnityEngine;

public class UIStart : UIBase {
    public override void OnEnter() {
        ActiveUI = Owner;
        StateChange(UIState.START);

        switch (tweenType) {
            case TweenType.Alpha:
                Owner.transform.localScale = Vector3.one;
                Owner.GetComponent<UIPanel>().alpha = 0;
                break;
            case TweenType.Scale:
                Owner.GetComponent<UIPanel>().alpha = 1;
                Owner.transform.localScale = Vector3.zero;
                break;
        }
        Finish();
    }
}

/*
 * Starts a UI host and stops it again. On entry it works out the tween time, writes the chosen
 * tween type into the target's UI_FSM_Host FSM and sends UI_HOST/START. On exit it sends
 * UI_HOST/STOP and copies the tween time into this FSM's TweenTime float.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("UI")]
public class ActivateUI : FsmStateAction {
    [RequiredField]
    public FsmGameObject uiGameObject;

    public TweenType tweenType;

    private PlayMakerFSM uiFSM;

    private float? tweenTime;

    public override void Reset() {
        uiGameObject = null;
    }

    public override void OnEnter() {
        if (uiGameObject.Value == null)
            return;
        // This runs only while tweenTime is still unset, so once any value is stored, later
        // entries skip it. An existing UITweenSpecial is reused; otherwise one is added.
        if (tweenType == TweenType.Special && !tweenTime.HasValue) {
            UITweenSpecial tween = uiGameObject.Value.GetComponent<UITweenSpecial>();
            if (!tween)
                tween = uiGameObject.Value.AddComponent<UITweenSpecial>();
            tweenTime = tween.Initialize();
        }
        if (!tweenTime.HasValue)
            tweenTime = 0f;
        uiFSM = ActionHelpers.GetGameObjectFsm(uiGameObject.Value, "UI_FSM_Host");
        uiFSM.FsmVariables.GetFsmInt("TweenType").Value = (int) tweenType;
        uiFSM.SendEvent("UI_HOST/START");
        Finish();
    }

    public override void OnExit() {
        if (uiFSM != null) {
            uiFSM.SendEvent("UI_HOST/STOP");
            Fsm.GetFsmFloat("TweenTime").Value = tweenTime.HasValue ? tweenTime.Value : 0f;
        }
    }
}

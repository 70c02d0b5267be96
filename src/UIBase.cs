/*
 * Shared base for the UI host states. It reads UIType and TweenType from the host FSM's int
 * variables, records the active object in a global per UI type, and broadcasts state changes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("UI/Host")]
public class UIBase : FsmStateAction {
    /// <summary>
    /// Targets the owner and its children, so StateChange events also reach FSMs below the host.
    /// </summary>
    protected FsmEventTarget self = new FsmEventTarget { target = FsmEventTarget.EventTarget.GameObject, gameObject = new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.UseOwner }, sendToChildren = true };

    protected UIType uiType {
        get {
            return (UIType) Fsm.Variables.GetFsmInt("UIType").Value;
        }
    }
    protected TweenType tweenType {
        get {
            return (TweenType) Fsm.Variables.GetFsmInt("TweenType").Value;
        }
    }
    protected GameObject ActiveUI {
        set {
            // The global's name is built from the enum name; for a popup host it is
            // ActiveUI/Popup.
            FsmVariables.GlobalVariables.GetFsmGameObject(string.Format("ActiveUI/{0}", uiType)).Value = value;
        }
    }
    protected void StateChange(UIState state) {
        // Sends events such as UI/HIDE, then calls the host's UIStateChange component, which
        // UIInitialize adds when it is missing.
        Fsm.Event(self, string.Format("UI/{0}", state.ToString()));
        Fsm.GameObject.GetComponent<UIStateChange>().Call(state);
    }
    protected UITweenSpecial TweenSpecial {
        get {
            return Fsm.GameObject.GetComponent<UITweenSpecial>();
        }
    }
}

/*
 * Registers each listed UI object. It stores the object in the matching FSM variable, marks its
 * UI_FSM_Host FSM with the chosen UI type, zeroes its panel alpha and activates it while
 * invisible.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("UI")]
public class InitializeUI : FsmStateAction {
    public UIType uiType;
    [CompoundArray("UIs", "UI GameObject", "Store UI GameObject")]
    [RequiredField]
    public GameObject[] UIs;
    [RequiredField]
    [UIHint(UIHint.Variable)]
    public FsmGameObject[] storeUIs;

    public override void OnEnter() {
        for (int i = 0; i < UIs.Length; i++) {
            var ui = UIs[i];
            // storeUIs is indexed in step with UIs, so it needs at least as many entries.
            storeUIs[i].Value = ui;
            var fsm = ActionHelpers.GetGameObjectFsm(ui, "UI_FSM_Host");
            fsm.FsmVariables.GetFsmInt("UIType").Value = (int) uiType;
            ui.GetComponent<UIPanel>().alpha = 0;
            ui.SetActive(true);
        }
        Finish();
    }
}

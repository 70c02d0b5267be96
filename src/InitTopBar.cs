/*
 * Clones a template top bar under each listed parent. Each copy's FSM flags come from the matching
 * TopBarControl entry. Each copy also takes the template's local transform, fades in and
 * initializes its stamina grid, and then the template is destroyed.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("UI")]
public class InitTopBar : FsmStateAction {
    public Transform TopBar;
    [CompoundArray("Parents", "Transform", "Control")]
    public Transform[] Parents;
    /// <summary>
    /// Read in step with Parents: Cotrols[i] configures the bar placed under Parents[i].
    /// </summary>
    public TopBarControl[] Cotrols;

    public override void OnEnter() {
        // Captured before the loop because assigning a parent keeps world position, so the
        // template's local values are reapplied to each clone.
        var pos = TopBar.localPosition;
        var rot = TopBar.localRotation;
        var scale = TopBar.localScale;

        for (int i = 0; i < Parents.Length; i++) {
            var bar = Object.Instantiate(TopBar);
            var fsm = bar.gameObject.GetComponent<PlayMakerFSM>();
            fsm.FsmVariables.GetFsmBool("CanBack").Value = !Cotrols[i].NoBack;
            fsm.FsmVariables.GetFsmBool("CanSale").Value = !Cotrols[i].NoSale;
			fsm.FsmVariables.GetFsmBool("CanShop").Value = !Cotrols[i].NoShop;
			fsm.FsmVariables.GetFsmBool("CanCharge").Value = !Cotrols[i].NoCharge;
            bar.parent = Parents[i];
            bar.localPosition = pos;
            bar.localRotation = rot;
            bar.localScale = scale;
            bar._TweenAlpha(true);
            bar.gameObject.SetActive(true);
            bar.GetComponentInChildren<ProgressGrid>().Initialize(StaminaManager.MAX_STAMINA);
        }

        // The template is destroyed only after every clone exists.
        Object.Destroy(TopBar.gameObject);

        Finish();
    }
}

/// <summary>
/// Each flag set to true turns off the matching Can* bool on one bar's FSM.
/// </summary>
public class TopBarControl {
    public bool NoBack;
    public bool NoSale;
	public bool NoShop;
	public bool NoCharge;
}

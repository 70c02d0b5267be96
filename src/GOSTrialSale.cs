/*
 * Game-over action that offers the trial gun: it finishes at once when IsOnTrial is false, and
 * otherwise shows one of two popups depending on whether the gun is a sign-in reward, finishing
 * only inside that popup's callback.
 */
using System;
using HutongGames.PlayMaker;

/// <summary>
/// 只在GameOver時用
/// </summary>
[ActionCategory("GameOverShow")]
public class GOSTrialSale : FsmStateAction {
    [UIHint(UIHint.Variable)]
    public FsmBool IsOnTrial;

    public override void OnEnter () {
        if (IsOnTrial.Value) {
            TrialSale();
        } else {
            Finish();
        }
    }

    private void TrialSale() {
        GunModel gun = GameManager.TrialGun;
        // Purchasable trial guns get a diamond purchase offer with the gun's discount text; Finish
        // waits for the purchase callback whatever its outcome.
        if (!gun.IsSignInRewards) {
            UIPopup.ShowCustomized(UIPopup.Type.TrialSale,
                string.Format("{0}\n{1}", Localization.Get("msg-TrialDone"), GameManager.GetDiscountString(gun.CName)),
                (UIPopupResult result) => {
                    if (result == UIPopupResult.OK) {
                        GameManager.BuyUseDiamond(gun, (bool b) => {
                            Finish();
                        });
                    } else {
                        Finish();
                    }
                },
                "title-TrialDone");
        } else {
            // Sign-in reward guns are not sold: the gun ID is stored in View3DMsg before the
            // popup, and any result moves the flow to Show7Day.
            GameManager.View3DMessage msg = new GameManager.View3DMessage();
            msg.GunID = gun.ID;
            GameManager.View3DMsg = msg;
            UIPopup.ShowCustomized(UIPopup.Type.Horizontal,
                string.Format("{0}\n{1}", Localization.Get("msg-TrialDone"), Localization.Get("msg-SignInRewards")),
                result => {
                FSMs.FinishGame(FSM_Enum.UI.Show7Day);
                Finish();
            }, null);
        }
    }
}

/*
 * PlayMaker action for the upgrade reminder: it shows the alert and, on OK, picks a special gun
 * and finishes the game flow; the action finishes on any result.
 */
using System;
using HutongGames.PlayMaker;

[ActionCategory("GameOverShow")]
public class GOSRemindUpgrade : FsmStateAction {
    public override void OnEnter() {
        UIPopup.ShowAlert("msg-RemindUpgrade", result =>
        {
            if (result == UIPopupResult.OK) {
                GunModel gun = ItemsDataBase.Instance.GetGunByID(GameManager.CurrentPlayingGameMap.RecommendGun);
                GunModel[] gunModels = ItemsDataBase.Instance.GetEquipedGuns();
                // Only the first equipped gun whose Type matches the recommended gun is chosen,
                // and null slots are skipped; if none match, no special gun is set.
                foreach (GunModel item in gunModels) {
                    if (item != null && item.Type == gun.Type) {
                        GameManager.SetSpecialGun(item);
                        break;
                    }
                }
                FSMs.FinishGame(FSM_Enum.UI.RemindUpgrade);
            }
            Finish();
        }, "title-RemindUpgrade");
    }
}

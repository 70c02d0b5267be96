/*
 * While guiding is on, resets weapons and allies for the tutorial step stored in the Guide
 * preference (GuideIdx, default 1). Each undone purchase or upgrade credits its price back through
 * PlusOrMinusPlayerCash, so the player's cash matches the reset inventory. Steps other than 2, 3
 * and 4 change nothing.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("UI")]
public class InitializeGuide : FsmStateAction {
    private int GuideIdx {
        get { return xDataPrefs.Get<int>("Guide", "GuideIdx", 1); }
    }

    public override void OnEnter() {
        if (GameManager.IsGuiding)
        {
            switch (GuideIdx)
            {
                case 2:
                    var g = ItemsDataBase.Instance.GetGunByID("fuqiang01");
                    // Steps the level down to 1, refunding each upgrade price as read after the
                    // decrement. From level 3, for example, it credits the prices seen at level 2
                    // and at level 1.
                    while (g.CurrentLevel > 1) {
                        g.CurrentLevel--;
                        GameManager.PlusOrMinusPlayerCash(g.CurrentUpgradePrice);
                    }
                    ItemsDataBase.Instance.Equip(g);
                    break;
                case 3:
                    g = ItemsDataBase.Instance.GetGunByID("zhuqiang02");
                    // Only an owned gun is refunded: first its cash price, then its upgrades.
                    if (g.IsPurchased) {
                        g.IsPurchased = false;
                        GameManager.PlusOrMinusPlayerCash(g.CashPrice);
                        while (g.CurrentLevel > 1) {
                            g.CurrentLevel--;
                            GameManager.PlusOrMinusPlayerCash(g.CurrentUpgradePrice);
                        }
                    }
                    ItemsDataBase.Instance.Equip(ItemsDataBase.Instance.GetGunByID("zhuqiang03"));
                    var allies = ItemsDataBase.Instance.GetAllAllies();
                    // Every ally is unequipped, but only the ally with ID "2" is also un-bought
                    // and refunded.
                    foreach (var a in allies) {
                        ItemsDataBase.Instance.Equip(a, false);
                        if (a.ID == "2" && a.IsPurchased) {
                            a.IsPurchased = false;
                            GameManager.PlusOrMinusPlayerCash(a.CashPrice);
                            while (a.CurrentLevel > 1) {
                                a.CurrentLevel--;
                                GameManager.PlusOrMinusPlayerCash(a.CurrentUpgradePrice);
                            }
                        }
                    }
                    break;
                case 4:
                    g = ItemsDataBase.Instance.GetGunByID("fuqiang02");
                    if (g.IsPurchased) {
                        g.IsPurchased = false;
                        GameManager.PlusOrMinusPlayerCash(g.CashPrice);
                        while (g.CurrentLevel > 1) {
                            g.CurrentLevel--;
                            GameManager.PlusOrMinusPlayerCash(g.CurrentUpgradePrice);
                        }
                    }
                    // If the refunded gun was equipped, fuqiang01 is equipped in its place.
                    if (g.IsEquiped) {
                        ItemsDataBase.Instance.Equip(ItemsDataBase.Instance.GetGunByID("fuqiang01"));
                    }
                    break;
            }
        }
        Finish();
    }
}

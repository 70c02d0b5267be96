/*
 * PlayMaker action that rotates through promotions each time it is entered: the shared
 * SaleManager.tick moves to the next defined Promotion, and a sale is tried for it until one is
 * shown.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;
using HutongGames.PlayMaker.Actions;
using SaleManager = GameManagerExtension.SaleManager;

[ActionCategory("GameOverShow")]
public class GOSSpecialSale : SaleWorker {
    public bool isForClick = false;

    public override void OnEnter() {
        while (true) {
            // tick推進放在最前面，是為了談不上SALE不再繼續執行
            if (SaleManager.tick == SaleManager.Promotion._MAX) {
                SaleManager.tick = SaleManager.Promotion.Halo;
            } else {
                SaleManager.tick += 1;
            }
            // An increment can land on a value with no enum member; such values are skipped
            // without logging.
            if (!Enum.IsDefined(typeof(SaleManager.Promotion), SaleManager.tick)) {
                continue;
            }
            DEBUG.Log(string.Format("SaleWorker: {0}", SaleManager.tick), null);
            
            bool found = false;
            switch (SaleManager.tick) {
            case SaleManager.Promotion.Halo:
            case SaleManager.Promotion.Thor:
            case SaleManager.Promotion.GoldAK47:
            case SaleManager.Promotion.Frostwolf:
            case SaleManager.Promotion.Items:
            case SaleManager.Promotion.GoldM82A1:
            case SaleManager.Promotion.AT4CS:
                found = SpecialSale();
                break;
            case SaleManager.Promotion.AdColony:
                found = AdColony();
                break;
            // Defined members not listed above, such as _MAX itself, are skipped in the same way
            // as undefined values.
            default:
                continue;
            }
            if (found) { break; }
        }
    }

    private bool SpecialSale() {
        // Both branches show the current sale identically, so isForClick does not change the
        // result.
        if (this.isForClick) {
            return ShowSale(SaleManager.GetCurrentSale(), null);
        } else {
            return ShowSale(SaleManager.GetCurrentSale(), null);
        }
    }

    private bool AdColony() {
        return false;
    }
}

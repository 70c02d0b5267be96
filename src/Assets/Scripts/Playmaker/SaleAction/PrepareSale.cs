/*
 * Playmaker state action that, on entering, may show one sale offer chosen by the current map's
 * chapter and unlock index, and then finishes the state. The static ShowSale flag gates it:
 * entering only finishes the state unless the flag is set and no guiding is active. The flag is
 * cleared before the random roll, so each setting of it gives at most one offer attempt.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace Assets.Scripts.Playmaker.SaleAction
{
    [ActionCategory("Sale")]
    public class PrepareSale : FsmStateAction
    {
        public static bool ShowSale;

        public override void OnEnter()
        {
            // Finishing here leaves ShowSale untouched, so a flag that is set survives entries
            // made during guiding.
            if (GameManager.IsGuiding || !ShowSale)
            {
                Finish();
                return;
            }
            // Cleared even when the roll or the level later skips the offer; for example, a roll
            // of 2 still uses up the flag.
            ShowSale = false;

            // Read from the map being played; chapters other than 1 and 2 fall to the outer
            // default and finish.
            var chapter = GameManager.CurrentPlayingGameMap.ChapterValue;
            var unlockIndex = GameManager.CurrentPlayingGameMap.UnLockIndex;

            // Integer Random.Range excludes the upper bound, so roll is 1 or 2, giving each offer a
            // one-in-two chance.
            var roll = Random.Range(1, 3);
            if (roll > 1)
            {
                Finish();
                return;
            }

            // Finish runs from the purchase callback, so the state waits until the offer closes.
            // Chapter 1 unlock indices 4 and 6, and chapter 2 indices 1, 3, 6 and 8, pick the
            // offer; any other level finishes at once.
            switch (chapter)
            {
                case 1:
                    switch (unlockIndex)
                    {
                        case 4:
                            // The callback's bool is ignored, so Finish runs whatever the purchase
                            // outcome.
                            GameManager.BuyVIP(b =>
                            {
                                Finish();
                            });
                            break;
                        case 6:
                            GameManager.ShowSaleGoldPack(b =>
                            {
                                Finish();
                            });
                            break;
                        default:
                            Finish();
                            break;
                    }
                    
                    break;
                case 2:
                    switch (unlockIndex)
                    {
                        case 1:
                        case 6:
                            GameManager.BuyVIP(b =>
                            {
                                Finish();
                            });
                            break;
                        case 3:
                        case 8:
                            GameManager.ShowSaleGoldPack(b =>
                            {
                                Finish();
                            });
                            break;
                        default:
                            Finish();
                            break;
                    }
                    break;
                default:
                    Finish();
                    break;
            }
        }
    }
}

/*
 * On entering outside guiding, redeems through BatchManager and passes a cache check before a coin
 * flip decides whether to show the promoted sale. Whichever way it goes, the VIP membership roll
 * follows, either directly or from the sale's close callback.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using HutongGames.PlayMaker.Actions;
using SaleManager = GameManagerExtension.SaleManager;

namespace Assets.Scripts.Playmaker.SaleAction
{
    [ActionCategory("Sale")]
    public class StartupSale : SaleWorker
    {
        public SaleManager.Promotion promotion;

        private static System.Action<bool> uu;

        public override void OnEnter()
        {
            if (GameManager.IsGuiding)
                return;

            BatchManager.RedeemAppGratis();
            if (!CACHE.DoCache(CACHE_ENUM.StartupSale)) return;

            // roll is 1 or 2; on 2 the sale is skipped and only the membership roll runs.
            var roll = Random.Range(1, 3);
            if (roll > 1)
            {
                VIP();
                return;
            }

            if (!ShowSale(SaleManager.GetSale(promotion), () => { VIP(); }))
            {
                VIP();
            }
        }

        /// <summary>
        /// A second one-in-two roll; on 1 it opens the VIP offer with a no-op callback.
        /// </summary>
        void VIP()
        {
            var roll = Random.Range(1, 3);
            if (roll > 1)
                return;
            GameManager.BuyVIP(b =>{}, true);
        }
    }
}

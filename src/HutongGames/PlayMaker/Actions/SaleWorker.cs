/*
 * Base for sale actions. ShowSale opens a price popup for a sale and runs the in-game purchase. On
 * success it grants the sale's weapon, currencies and item stocks, then calls the caller's action.
 * Each path through buySale reports true or false to its callback and finishes the FSM action,
 * after a message where one is shown.
 */
using App;
using Common;
using System;
using SaleManager = GameManagerExtension.SaleManager;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Sale")]
	public abstract class SaleWorker : FsmStateAction
	{
		/// <summary>
		/// Snapshot of SaleManager.GetCurrentInfo taken when ShowSale opens; price and rewards are
		/// read from it.
		/// </summary>
		private SaleManager.SPInfo info;

		protected SaleWorker()
		{
		}

		protected bool ShowSale(SaleManager.Sale sale, Action action = null)
		{
			bool shown;
			// A null sale shows nothing and returns false; otherwise true is returned as soon as
			// the popup opens, before any purchase result.
			if (sale != null)
			{
				AnalyticsManager.logEventWithSingleParam("Gift_Pack", SaleManager.tick.ToString(), "Detail", "Click");
				this.info = SaleManager.GetCurrentInfo();
				this.buySale(sale.PopupType, delegate(bool result)
				{
                    bool flag2 = result;
					if (flag2)
					{
						bool flag3 = sale.Gun != null;
						if (flag3)
						{
							sale.Gun.IsPurchased = true;
							UIDropDown.ShowGetNewWeapon(sale.Gun);
						}
						GameManager.PlusOrMinusPlayerDiamond(this.info.Diamond);
						GameManager.PlusOrMinusPlayerCash(this.info.Coin);
						// Each item stock is raised by the matching count in info, e.g. C4 = 2
						// adds two to the C4 stock.
						ItemsDataBase.Instance.GetItem("C4").ItemsStock += this.info.C4;
						ItemsDataBase.Instance.GetItem("Decelerate").ItemsStock += this.info.Decelerate;
						ItemsDataBase.Instance.GetItem("Epinephrine").ItemsStock += this.info.Epinephrine;
						ItemsDataBase.Instance.GetItem("Health").ItemsStock += this.info.Health;
						ItemsDataBase.Instance.GetItem("Invincible").ItemsStock += this.info.Invincible;
					}
					// action runs whether or not the purchase succeeded.
					if (action != null)
					{
						action.Invoke();
					}
				});
				shown = true;
			}
			else
			{
				shown = false;
			}
			return shown;
		}

		private void buySale(UIPopup.Type type, Action<bool> action)
		{
			// The price is shown formatted with N0, e.g. 12500 becomes "12,500" under an English
			// culture.
			UIPopup.ShowCustomized(type, this.info.Price.ToString("N0"), delegate(UIPopupResult result)
			{
				bool flag = result == UIPopupResult.OK;
				if (flag)
				{
					GameManager.SpecialPurchase(this.info.Price, delegate(bool? bResult)
					{
						// A null result is treated as a failure without showing a message.
						bool hasValue = bResult.HasValue;
						if (hasValue)
						{
							bool value = bResult.Value;
							if (value)
							{
								// The success callback and Finish run only after the message popup
								// is dismissed, while the purchase analytics event is logged
								// immediately.
								UIPopup.ShowMessage("msg-purchase-succeed", delegate(UIPopupResult popupResult)
								{
									action.Invoke(true);
									base.Finish();
								}, null);
								AnalyticsManager.logEventWithSingleParam("Gift_Pack", SaleManager.tick.ToString(), "Detail", "Purchase");
							}
							else
							{
								UIPopup.ShowMessage("msg-purchase-failed", delegate(UIPopupResult popupResult)
								{
									action.Invoke(false);
									base.Finish();
								}, null);
							}
						}
						else
						{
							action.Invoke(false);
							base.Finish();
						}
					}, true);
				}
				else
				{
					action.Invoke(false);
					base.Finish();
				}
			}, null);
		}

		private void BACKUP(UIPopup.Type Type, IAPSKU SKU, Action action)
		{
			// Buys a store SKU with its price text taken from the IAP details. The activity
			// indicator stays up until the purchase callback arrives, and the given action runs on
			// success before the success message.
			UIPopup.ShowCustomized(Type, IAP.IAPInitialize.GetIAPInfo(SKU).Details.Price, delegate(UIPopupResult result)
			{
				bool flag = result == UIPopupResult.OK;
				if (flag)
				{
					bool flag2 = IAP.IAPInitialize.Purchase(SKU, delegate(IAPSKU sku, bool b, int code, string msg)
					{
						UIPopup.StopActivityIndicator(null);
						bool flag3 = b;
						if (flag3)
						{
							action.Invoke();
							UIPopup.ShowMessage("msg-purchase-succeed", delegate(UIPopupResult popupResult)
							{
								base.Finish();
							}, null);
						}
						else
						{
							UIPopup.ShowMessage("msg-purchase-failed", delegate(UIPopupResult popupResult)
							{
								base.Finish();
							}, null);
						}
					}, null);
						// When Purchase returns false, the failure message is shown at once
						// instead of the activity indicator.
						if (flag2)
						{
						    UIPopup.StartActivityIndicator("msg-purchasing");
						}
						else
						{
						    UIPopup.ShowMessage("msg-purchase-failed", delegate (UIPopupResult popupResult)
						    {
						        base.Finish();
						    }, null);
						}
				}
				else
				{
					base.Finish();
				}
			}, null);
		}
	}
}

/*
 * Ties a shop entry to one promotion. The entry hides itself when SaleManager has no sale for that
 * promotion, and ShowSale runs the purchase popup and GameManager.SpecialPurchase, then grants the
 * pack's contents. A successful purchase re-runs the visibility check.
 */
using UnityEngine;
using SaleManager = GameManagerExtension.SaleManager;

public class SaleItem : MonoBehaviour {
	public SaleManager.Promotion promotion;
	private SaleManager.Sale sale;
	/// <summary>
	/// Keeps check from running until Awake has run.
	/// </summary>
	private bool awake;
	
	void Awake() {
		awake = true;
		check();
	}

	void check() {
		if(!awake || gameObject == null)
			return;
		// The parents are looked up while the entry is active; a hidden entry finds none.
		UIGrid grid = GetComponentInParent<UIGrid>();
		UIScrollView scrollView = GetComponentInParent<UIScrollView>();
		// After showing or hiding, the grid and scroll view are laid out again so no gap is left.
		gameObject.SetActive(SaleManager.GetSale(promotion) != null);
		grid.Reposition();
		scrollView.ResetPosition();
	}

	public void ShowSale(System.Action<bool> action = null) {
		// With no sale for the promotion nothing happens and action is never called.
		sale = SaleManager.GetSale(promotion);
		if(sale != null) {
			AnalyticsManager.logEventWithSingleParam("Gift_Pack", promotion.ToString(), "Detail", "Click");
			SaleManager.SPInfo info = SaleManager.GetInfo(promotion);
			// Rewards are granted only when result is true; action receives the result either way.
			buySale(sale.PopupType, info.Price, (result) => {
				if(result) {
					// unlock gun
					if(sale.Gun != null) {
						sale.Gun.IsPurchased = true;
						UIDropDown.ShowGetNewWeapon(sale.Gun);
					}
					// currency
					GameManager.PlusOrMinusPlayerDiamond(info.Diamond);
					GameManager.PlusOrMinusPlayerCash(info.Coin);
					// items
					ItemsDataBase.Instance.GetItem("C4").ItemsStock += info.C4;
					ItemsDataBase.Instance.GetItem("Decelerate").ItemsStock += info.Decelerate;
					ItemsDataBase.Instance.GetItem("Epinephrine").ItemsStock += info.Epinephrine;
					ItemsDataBase.Instance.GetItem("Health").ItemsStock += info.Health;
					ItemsDataBase.Instance.GetItem("Invincible").ItemsStock += info.Invincible;
				}
				if(action != null)
					action(result);
			});
		}
	}

	private void buySale(UIPopup.Type type, int price, System.Action<bool> action) {
		UIPopup.ShowCustomized(type, price.ToString("N0"), result => {
			if(result == UIPopupResult.OK) {
				GameManager.SpecialPurchase(price, bResult => {
					// A null result counts as failure but shows no message.
					if(bResult != null) {
						if(bResult.Value) {
							UIPopup.ShowMessage("msg-purchase-succeed");
							// The caller's callback, which grants the rewards, runs before check
							// may hide this entry.
							action(true);
							check();
							AnalyticsManager.logEventWithSingleParam("Gift_Pack", promotion.ToString(), "Detail", "Purchase");
						}
						else {
							UIPopup.ShowMessage("msg-purchase-failed");
							action(false);
						}
					}
					else
						action(false);
				}, true);
			}
			else
				action(false);
		});
	}
}

/*
 * Draws a gun through the base class, then fills the title, the discount sprite and four item
 * counts from SaleManager's current info.
 */
using UnityEngine;
using SaleManager = GameManagerExtension.SaleManager;

/// <summary>
/// 已商城道具
/// </summary>
public class UISalePackage : AbstractUISaleGunAndAlly {
	public UILabel lbC4;
	public UILabel lbDecelerate;
	public UILabel lbEpinephrine;
	public UILabel lbHealth;

	public override bool DrawGun(string id) {
		if(base.DrawGun(id)) {
			refreshDetails();
			return true;
		}
		else return false;
	}

	protected virtual void refreshDetails() {
		SaleManager.SPInfo info = SaleManager.GetCurrentInfo();
		// An empty title key gives a blank title with no localization lookup.
		saleTitle.text = string.IsNullOrEmpty(info.Title) ? string.Empty : Localization.Get(info.Title);
		// A discount of 3 selects the sprite named by the localized key discount3.
		spDiscount.spriteName = Localization.Get(string.Format("discount{0}", info.Discount));
		spDiscount.MakePixelPerfect();
		DrawItem(lbC4, info.C4);
		DrawItem(lbDecelerate, info.Decelerate);
		DrawItem(lbEpinephrine, info.Epinephrine);
		DrawItem(lbHealth, info.Health);
	}
}

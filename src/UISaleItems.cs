/*
 * Item-bundle panel that adds the invincible count to the four counts UISalePackage draws, and
 * draws without a gun.
 */
using UnityEngine;
using SaleManager = GameManagerExtension.SaleManager;

/// <summary>
/// 道具組合
/// </summary>
public class UISaleItems : UISalePackage {
	public UILabel lbInvincible;

	public override bool Draw() {
		refreshDetails();

		return true;
	}

	protected override void refreshDetails() {
		base.refreshDetails();
		SaleManager.SPInfo info = SaleManager.GetCurrentInfo();
		DrawItem(lbInvincible, info.Invincible);
	}
}

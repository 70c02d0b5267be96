/*
 * Once the base gun draw succeeds, blanks the title and shows the gun's discounted diamond price
 * with the price sprite enabled. Ally and starbox draws keep the base behavior.
 */
using UnityEngine;
using SaleManager = GameManagerExtension.SaleManager;

/// <summary>
/// 限時出售
/// </summary>
public class UINormalSale : AbstractUISaleGunAndAlly {
	public UISprite spPrice;
	public UILabel lbGunPrice;

	public override bool DrawGun(string id) {
		if(base.DrawGun(id)) {
			saleTitle.text = string.Empty;
			lbGunPrice.text = gun.DiscountDiamondPrice.ToString();
			spPrice.enabled = true;
			return true;
		}
		else return false;
	}
}

/*
 * Gold-pack panel with a localized title and discount sprite and the fixed counts 80, 70 and
 * 100000 drawn on its diamond, added-diamond and added-coin labels.
 */
using UnityEngine;
using SaleManager = GameManagerExtension.SaleManager;

public class UISaleGoldPack : AbstractUISaleNoGunAndNoAlly {
	public UILabel lbDiamond;
	public UILabel lbAddDiamond;
	public UILabel lbAddCoin;

	public override bool Draw() {
		saleTitle.text = Localization.Get("title-Sale-GoldPack");
		spDiscount.spriteName = Localization.Get("discount1");
		spDiscount.MakePixelPerfect();
		DrawItem(lbDiamond, 80);
		DrawItem(lbAddDiamond, 70);
		DrawItem(lbAddCoin, 100000);

		return true;
	}
}

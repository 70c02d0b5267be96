using System;
using SaleManager = GameManagerExtension.SaleManager;

/// <summary>
/// Price discounts of the goods, in tenths of the full price that the player pays: 10 is no
/// discount, 3 is 30% of the price. A gun that a promotion sells costs that promotion's discount.
/// </summary>
public static class Discount
{
	public const float None = 10f;

	/// <summary>
	/// The discount of the goods with that CName (name without spaces and hyphens).
	/// </summary>
	public static float Get(string cname)
	{
		foreach (SaleManager.Promotion promotion in Enum.GetValues(typeof(SaleManager.Promotion)))
		{
			SaleManager.SPInfo info = SaleManager.GetInfo(promotion);
			if (string.IsNullOrEmpty(info.Gun) || info.Discount <= 0)
			{
				continue;
			}
			GunModel gun = ItemsDataBase.Instance.GetGunByID(info.Gun);
			if (gun != null && gun.CName == cname)
			{
				return Math.Min(None, info.Discount);
			}
		}
		return None;
	}
}

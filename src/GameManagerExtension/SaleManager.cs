/*
 * Maps a promotion to a sale offer and to its display data. GetSale builds the Sale and also
 * remembers that promotion and its gun ID in static state, which GetCurrentInfo and GunID read
 * back, so GetSale must run before those give matching values. GetCurrentSale uses the public tick
 * field, which starts at _MAX and so yields no sale until it is set.
 */
using UnityEngine;
using Tapjoy;
using IAP;

namespace GameManagerExtension
{
public class SaleManager
{
	/// <summary>
	/// Promotion of the last GetSale that produced an offer, or _MAX after one that did not.
	/// </summary>
	private static Promotion key;
	public static Promotion tick = Promotion._MAX;

	public static string GunID
	{
		get;
		private set;
	}

	public static Sale GetCurrentSale()
	{
		return GetSale(tick);
	}

	public static Sale GetSale(Promotion promotion)
	{
		Sale sale = null;
		GunModel gun;
		switch (promotion)
		{
			#region item
			case Promotion.Halo:
			case Promotion.Thor:
            case Promotion.GoldAK47:
            case Promotion.Frostwolf:
			case Promotion.GoldM82A1:
            case Promotion.AT4CS:
                {
                    var g = ItemsDataBase.Instance;
                    var info = GetInfo(promotion);
                    gun = g.GetGunByID(info.Gun);
                    // A gun promotion is offered only while its gun exists in the item database
                    // and has not been bought yet.
                    if (gun != null && !gun.IsPurchased)
                    {
                        sale = new Sale
                        {
                            Gun = gun,
                            PopupType = UIPopup.Type.SalePackage
                        };
                    }
                    break;
                }
			case Promotion.Items:
                {
                    // The items bundle is always offered and carries no gun.
                    sale = new Sale
                    {
                        PopupType = UIPopup.Type.SaleItems
                    };
                    break;
                }
			#endregion item
		}
		// AdColony, _MAX and unavailable guns reach here with a null sale, which clears the
		// remembered promotion and gun ID.
		if (sale != null)
		{
			key = promotion;
			GunID = sale.Gun == null ? string.Empty : sale.Gun.ID;
		}
		else
		{
			key = Promotion._MAX;
			GunID = string.Empty;
		}
		return sale;
	}

	public static SPInfo GetCurrentInfo()
	{
		return GetInfo(key);
	}

	public static SPInfo GetInfo(Promotion promotion)
	{
		// Unlisted promotions keep the struct defaults (null title and gun, zero numbers) plus the
		// shared counts set below.
		SPInfo info = new SPInfo();
		{
			switch (promotion)
			{
				case Promotion.Items:
					info.Title = "title-Sale-Items";
					info.Discount = 2;
					info.Price = 20;
					info.Gun = string.Empty;
					info.Invincible = 5;
					break;
				case Promotion.Halo:
					info.Title = "title-Sale-Halo";
					info.Discount = 3;
					info.Price = 130;
					info.Gun = "fuqiang05";
					break;
				case Promotion.Thor:
					info.Title = "title-Sale-Thor";
					info.Discount = 2;
					info.Price = 130;
					info.Gun = "zhuqiang13";
					break;
                case Promotion.Frostwolf:
					info.Title = "title-Sale-Frostwolf";
					info.Discount = 1;
					info.Price = 100;
					info.Gun = "zhuqiang11";
					break;
                case Promotion.AT4CS:
					info.Title = "title-Sale-AT4CS";
					info.Discount = 1;
					info.Price = 60;
					info.Gun = "hjt03";
					break;
				case Promotion.GoldAK47:
					info.Title = "title-Sale-GoldAK47";
					info.Discount = 1;
					info.Price = 250;
					info.Gun = "zhuqiang14";
					break;
				case Promotion.GoldM82A1:
					info.Title = "title-Sale-GoldM82A1";
					info.Discount = 1;
					info.Price = 250;
					info.Gun = "fuqiang06";
					break;
				default:
					break;
			}
		}
		// Every promotion bundles five of each of these four items; Invincible is set only for
		// Items, and Diamond and Coin stay 0 for all of them.
		info.C4 = 5;
		info.Decelerate = 5;
		info.Epinephrine = 5;
		info.Health = 5;
		return info;
	}

	[System.Serializable]
	public enum Promotion
	{
		Halo = 0,
		Thor = 1,
		AdColony = 2,
		GoldAK47 = 3,
		Frostwolf = 4,
		Items = 5,
		GoldM82A1 = 6,
		AT4CS = 7,
		/// <summary>
		/// Serves as the no-promotion value in tick and in the remembered key.
		/// </summary>
		_MAX = 8,
	}

	/// <summary>
	/// GetInfo builds a fresh value on every call, so editing a returned copy does not change later
	/// results.
	/// </summary>
	public struct SPInfo
	{
		public string Title;
		public int Discount;
		public int Price;
		public string Gun;
		public int Diamond;
		public int Coin;

		public int C4;
		public int Decelerate;
		public int Epinephrine;
		public int Health;
        public int Invincible;
	}

	public class Sale
	{
		public GunModel Gun;
		public UIPopup.Type PopupType;
	}
}
}

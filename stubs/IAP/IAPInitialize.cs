// Stand-in for the in-app billing plug-in (IAP.IAPInitialize): the product list and purchases, with no store behind them.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IAP
{
	/// <summary>
	/// The billing facade. Products come from a fixed list with price strings. A purchase is
	/// answered on a later frame, always unpaid (failed).
	/// </summary>
	public static class IAPInitialize
	{
		/// <summary>
		/// Code of a purchase that was not paid.
		/// </summary>
		public const int UnpaidCode = -1;

		private static readonly Dictionary<IAPSKU, string> prices = new Dictionary<IAPSKU, string>
		{
			{ IAPSKU.RecoverStamina, "$0.99" },
			{ IAPSKU.DiamondPack, "$1.99" },
			{ IAPSKU.GoldPack, "$4.99" },
			{ IAPSKU.VIP, "$9.99" }
		};

		private static Runner runner;

		static IAPInitialize()
		{
			Engine.Resetting += delegate
			{
				StoreIsUndefined = false;
				runner = null;
			};
		}

		/// <summary>
		/// Test switch: true when the device has no store. False (a store is present) by default and
		/// after <c>Engine.Reset()</c>.
		/// </summary>
		public static bool StoreIsUndefined;

		public static IAPInfo GetIAPInfo(IAPSKU sku)
		{
			IAPInfo info = new IAPInfo();
			info.Details = new IAPDetails();
			info.Details.Price = prices[sku];
			return info;
		}

		/// <summary>
		/// Starts a purchase and returns true (request sent). On a later frame the callback gets
		/// (sku, false, <see cref="UnpaidCode"/>, message).
		/// </summary>
		public static bool Purchase(IAPSKU sku, Action<IAPSKU, bool, int, string> callback, object extra = null)
		{
			if (runner == null)
			{
				GameObject go = new GameObject("IAPStore");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<Runner>();
			}
			Debug.Log("IAP: purchase " + sku);
			runner.StartCoroutine(Answer(sku, callback));
			return true;
		}

		private static IEnumerator Answer(IAPSKU sku, Action<IAPSKU, bool, int, string> callback)
		{
			yield return null;
			Debug.Log("IAP: purchase " + sku + " not paid");
			if (callback != null)
				callback(sku, false, UnpaidCode, "Payment not completed");
		}

		/// <summary>
		/// Carries the purchase answers on the engine's frames.
		/// </summary>
		private sealed class Runner : MonoBehaviour
		{
		}
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// The player's progress and economy, and the state of the running session. Money, experience,
/// map progress and the VIP flag are saved through xDataPrefs in the "UserDocument" section;
/// session state lives only as long as the process.
/// </summary>
public static class GameManager
{
	/// <summary>
	/// The save section of the player's document.
	/// </summary>
	public const string UserDocument = "UserDocument";

	/// <summary>
	/// Money of a new player.
	/// </summary>
	private const uint StartCash = 1000;
	private const uint StartDiamond = 10;

	/// <summary>
	/// Cash worth one diamond.
	/// </summary>
	private const int CashPerDiamond = 100;

	/// <summary>
	/// Highest player level; also bounds the level search.
	/// </summary>
	private const uint MaxPlayerLevel = 100;

	/// <summary>
	/// Story chapters whose end opens fruit mode and endless mode.
	/// </summary>
	private const int FruitModeChapter = 1;
	private const int InfinityModeChapter = 2;

	/// <summary>
	/// What a paid diamond pack (IAPSKU.DiamondPack) and gold pack (IAPSKU.GoldPack) give.
	/// </summary>
	private const int DiamondPackDiamonds = 100;
	private const int GoldPackDiamonds = 150;
	private const int GoldPackCash = 100000;

	/// <summary>
	/// What the 3D view popup shows next: a gun, an ally or a star box, with or without a Cancel
	/// button.
	/// </summary>
	public class View3DMessage
	{
		public string GunID;
		public string AllyID;
		public string StarboxName;
		public bool HasCancel;
	}

	/// <summary>
	/// Progress of one story chapter: CurrentUnlockIndex is the highest unlock index finished in it
	/// (0 when none), saved under "UnlockIndex_" plus the chapter key.
	/// </summary>
	public class ChapterUnlockInfo
	{
		private readonly string chapter;

		public ChapterUnlockInfo(string chapter)
		{
			this.chapter = chapter;
		}

		public int CurrentUnlockIndex
		{
			get
			{
				return xDataPrefs.Get(UserDocument, "UnlockIndex_" + chapter, 0);
			}
		}
	}

	#region Session
	/// <summary>
	/// The map chosen on the map screen, which the next game plays.
	/// </summary>
	public static GameMapModel CurrentPlayingGameMap;

	/// <summary>
	/// True while the tutorial runs.
	/// </summary>
	public static bool IsGuiding;

	/// <summary>
	/// True while a level is played (not in the menus).
	/// </summary>
	public static bool IsInGaming;

	/// <summary>
	/// True when the current level is played without allies.
	/// </summary>
	public static bool IsNoAllyLevel;

	/// <summary>
	/// Gun id that the "mission is hard" guide points at, or null.
	/// </summary>
	public static string MissionIsHardGuidingID;

	/// <summary>
	/// Gun id that the normal sale popup offers.
	/// </summary>
	public static string NormalSaleGun;

	/// <summary>
	/// The gun lent for the current level's trial: the current map's recommended gun.
	/// </summary>
	public static GunModel TrialGun
	{
		get { return ItemsDataBase.Instance.GetGunByID(CurrentPlayingGameMap.RecommendGun); }
	}

	/// <summary>
	/// Message of the next 3D view popup; the view clears it once drawn.
	/// </summary>
	public static View3DMessage View3DMsg;

	/// <summary>
	/// Whether games are recorded (the Everyplay toggle).
	/// </summary>
	public static bool EnableEveryplay;

	/// <summary>
	/// True once the VIP membership is bought: no ads are shown. Saved.
	/// </summary>
	public static bool RemoveAds
	{
		get { return xDataPrefs.Get(UserDocument, "RemoveAds", false); }
		set { xDataPrefs.Set(UserDocument, "RemoveAds", value); }
	}

	/// <summary>
	/// True while guiding and the current map is guide step <paramref name="level"/>, i.e. that
	/// level of story chapter 1.
	/// </summary>
	public static bool IsGuideLevel(int level)
	{
		GameMapModel map = CurrentPlayingGameMap;
		return IsGuiding && map != null && map.Infinity == MapMode.Chapter
			&& map.ChapterValue == 1 && map.UnLockIndex == level;
	}
	#endregion

	#region Money and experience
	public static uint PlayerCash
	{
		get { return ReadUInt("PlayerCash", StartCash); }
		private set { xDataPrefs.Set(UserDocument, "PlayerCash", (long)value); }
	}

	public static uint PlayerDiamond
	{
		get { return ReadUInt("PlayerDiamond", StartDiamond); }
		private set { xDataPrefs.Set(UserDocument, "PlayerDiamond", (long)value); }
	}

	/// <summary>
	/// Experience gathered in all games; the level follows from it.
	/// </summary>
	public static uint PlayerExp
	{
		get { return ReadUInt("PlayerExp", 0); }
		set { xDataPrefs.Set(UserDocument, "PlayerExp", (long)value); }
	}

	/// <summary>
	/// The highest level whose LevelExp the experience has reached, at most MaxPlayerLevel.
	/// </summary>
	public static uint PlayerLevel
	{
		get
		{
			uint exp = PlayerExp;
			uint level = 1;
			while (level < MaxPlayerLevel && LevelExp(level + 1) <= exp)
			{
				level++;
			}
			return level;
		}
	}

	/// <summary>
	/// Experience at which a level starts: 50 * level * (level - 1), so level 1 starts at 0, level 2
	/// at 100, level 3 at 300, level 4 at 600.
	/// </summary>
	public static uint LevelExp(uint level)
	{
		if (level <= 1)
		{
			return 0;
		}
		return 50u * level * (level - 1);
	}

	/// <summary>
	/// Adds to or takes from the cash; the cash does not go below zero.
	/// </summary>
	public static void PlusOrMinusPlayerCash(int value)
	{
		long cash = (long)PlayerCash + value;
		PlayerCash = (uint)Math.Max(0L, Math.Min(uint.MaxValue, cash));
	}

	/// <summary>
	/// Adds to or takes from the diamonds. Returns false and changes nothing when the balance would
	/// go below zero.
	/// </summary>
	public static bool PlusOrMinusPlayerDiamond(int value)
	{
		long diamond = (long)PlayerDiamond + value;
		if (diamond < 0)
		{
			return false;
		}
		PlayerDiamond = (uint)Math.Min(uint.MaxValue, diamond);
		return true;
	}

	/// <summary>
	/// Diamonds worth that much cash, rounded up: 1000 cash is 10 diamonds, 1050 is 11.
	/// </summary>
	public static int ConvertCashToDiamond(int cash)
	{
		if (cash <= 0)
		{
			return 0;
		}
		return (cash + CashPerDiamond - 1) / CashPerDiamond;
	}

	/// <summary>
	/// Localized discount text of the goods with that CName, e.g. "Now 30% OFF!"; empty without a
	/// discount. Takes the percent off as {0} and the tenths paid as {1}.
	/// </summary>
	public static string GetDiscountString(string cname)
	{
		float tenths = Discount.Get(cname);
		if (tenths >= Discount.None)
		{
			return string.Empty;
		}
		int percentOff = Mathf.RoundToInt((Discount.None - tenths) * 10f);
		return Localization.Format("msg-discount", percentOff, tenths);
	}

	private static uint ReadUInt(string key, uint defaultValue)
	{
		long value = xDataPrefs.Get(UserDocument, key, (long)defaultValue);
		return (uint)Math.Max(0L, Math.Min(uint.MaxValue, value));
	}
	#endregion

	#region Purchases
	/// <summary>
	/// Spends diamonds; when they are short, offers the diamond pack. See SpecialPurchase.
	/// </summary>
	public static void PurchaseWithDiamond(int price, Action<bool?> callback)
	{
		SpecialPurchase(price, callback, true);
	}

	/// <summary>
	/// Spends <paramref name="price"/> diamonds and answers true. When the balance is short it
	/// answers false, unless <paramref name="showShortage"/> is set: then the NotEnoughDiamonds
	/// popup is shown. Its Buy buys the diamond pack through billing and, once paid, spends the
	/// price (true) or answers false when unpaid or still short; any other choice answers null.
	/// </summary>
	public static void SpecialPurchase(int price, Action<bool?> callback, bool showShortage)
	{
		Action<bool?> answer = Once(callback);
		if (PlusOrMinusPlayerDiamond(-Math.Max(0, price)))
		{
			answer(true);
			return;
		}
		if (!showShortage)
		{
			answer(false);
			return;
		}
		UIPopup.ShowCustomized(UIPopup.Type.NotEnoughDiamonds, "msg-NotEnoughDiamonds", Once<UIPopupResult>(result =>
		{
			if (result != UIPopupResult.OK)
			{
				answer(null);
				return;
			}
			BuyThroughBilling(IAPSKU.DiamondPack, paid =>
			{
				if (paid)
				{
					PlusOrMinusPlayerDiamond(DiamondPackDiamonds);
					answer(PlusOrMinusPlayerDiamond(-Math.Max(0, price)));
				}
				else
				{
					answer(false);
				}
			});
		}), "title-NotEnoughDiamonds");
	}

	/// <summary>
	/// Buys a gun for its discounted diamond price and marks it purchased; answers whether it was
	/// bought.
	/// </summary>
	public static void BuyUseDiamond(GunModel gun, Action<bool> callback)
	{
		int price = gun.DiscountDiamondPrice;
		SpecialPurchase(price, result =>
		{
			bool bought = result == true;
			if (bought)
			{
				gun.IsPurchased = true;
			}
			if (callback != null)
			{
				callback(bought);
			}
		}, true);
	}

	/// <summary>
	/// Offers the VIP membership (no ads) in the SaleVIP popup; OK buys it through billing. Answers
	/// whether it was bought; a player who is VIP already gets no offer (false).
	/// <paramref name="atStartup"/> marks the offer made at start-up in the analytics.
	/// </summary>
	public static void BuyVIP(Action<bool> callback, bool atStartup = false)
	{
		Action<bool> answer = Once(callback);
		if (RemoveAds)
		{
			answer(false);
			return;
		}
		string label = atStartup ? "Startup" : "Map";
		AnalyticsManager.logEventWithSingleParam("VIP", label, "Detail", "Click");
		OfferThroughBilling(UIPopup.Type.SaleVIP, IAPSKU.VIP, () =>
		{
			RemoveAds = true;
			AnalyticsManager.logEventWithSingleParam("VIP", label, "Detail", "Purchase");
		}, answer);
	}

	/// <summary>
	/// Offers the gold pack in the SaleGoldPack popup; OK buys it through billing, and once paid
	/// the pack's diamonds and cash are added. Answers whether it was bought.
	/// </summary>
	public static void ShowSaleGoldPack(Action<bool> callback)
	{
		OfferThroughBilling(UIPopup.Type.SaleGoldPack, IAPSKU.GoldPack, () =>
		{
			PlusOrMinusPlayerDiamond(GoldPackDiamonds);
			PlusOrMinusPlayerCash(GoldPackCash);
		}, Once(callback));
	}

	/// <summary>
	/// Shows a sale popup with the product's price; OK buys the product through billing and, once
	/// paid, runs <paramref name="onPaid"/>. Answers whether it was paid (false for any other choice).
	/// </summary>
	private static void OfferThroughBilling(UIPopup.Type popup, IAPSKU sku, Action onPaid, Action<bool> answer)
	{
		UIPopup.ShowCustomized(popup, PriceOf(sku), Once<UIPopupResult>(result =>
		{
			if (result != UIPopupResult.OK)
			{
				answer(false);
				return;
			}
			BuyThroughBilling(sku, paid =>
			{
				if (paid)
				{
					onPaid();
				}
				answer(paid);
			});
		}));
	}

	/// <summary>
	/// Buys a billing product and answers whether it was paid; a purchase that cannot start
	/// answers false.
	/// </summary>
	private static void BuyThroughBilling(IAPSKU sku, Action<bool> done)
	{
		Action<bool> answer = Once(done);
		if (!IAP.IAPInitialize.Purchase(sku, (s, success, code, msg) => answer(success)))
		{
			answer(false);
		}
	}

	/// <summary>
	/// Store price text of a billing product.
	/// </summary>
	private static string PriceOf(IAPSKU sku)
	{
		return IAP.IAPInitialize.GetIAPInfo(sku).Details.Price;
	}

	/// <summary>
	/// Wraps a callback so that only its first call goes through (a popup may answer twice when it
	/// has no FSM); a null callback becomes a no-op.
	/// </summary>
	private static Action<T> Once<T>(Action<T> callback)
	{
		bool called = false;
		return value =>
		{
			if (called)
			{
				return;
			}
			called = true;
			if (callback != null)
			{
				callback(value);
			}
		};
	}
	#endregion

	#region Map progress
	private static Dictionary<string, ChapterUnlockInfo> chapterUnlockIndex;

	/// <summary>
	/// Progress of each story chapter, by chapter key.
	/// </summary>
	public static Dictionary<string, ChapterUnlockInfo> ChapterUnlockIndex
	{
		get
		{
			if (chapterUnlockIndex == null)
			{
				chapterUnlockIndex = new Dictionary<string, ChapterUnlockInfo>();
				foreach (string chapter in GameMapDataBase.Instance.chapterMaps.Keys)
				{
					chapterUnlockIndex.Add(chapter, new ChapterUnlockInfo(chapter));
				}
			}
			return chapterUnlockIndex;
		}
	}

	/// <summary>
	/// The last story chapter open to the player: chapter 1, and each next chapter once the one
	/// before it is finished.
	/// </summary>
	public static int ChapterUnlocked
	{
		get
		{
			int count = GameMapDataBase.Instance.chapterMaps.Count;
			int chapter = 1;
			while (chapter < count && IsChapterFinished(chapter))
			{
				chapter++;
			}
			return chapter;
		}
	}

	/// <summary>
	/// True when the chapter's progress has reached its last unlock index. Throws
	/// KeyNotFoundException for a chapter that does not exist.
	/// </summary>
	public static bool IsChapterFinished(int chapter)
	{
		string key = chapter.ToChapterString();
		List<GameMapModel> maps = GameMapDataBase.Instance.chapterMaps[key];
		int last = 0;
		foreach (GameMapModel map in maps)
		{
			last = Math.Max(last, map.UnLockIndex);
		}
		return ChapterUnlockIndex[key].CurrentUnlockIndex >= last;
	}

	public static bool FruitModeUnlocked
	{
		get { return IsStoryChapterFinished(FruitModeChapter); }
	}

	public static bool InfinityModeUnlocked
	{
		get { return IsStoryChapterFinished(InfinityModeChapter); }
	}

	private static bool IsStoryChapterFinished(int chapter)
	{
		return GameMapDataBase.Instance.chapterMaps.ContainsKey(chapter.ToChapterString()) && IsChapterFinished(chapter);
	}
	#endregion

	#region Weapons
	/// <summary>
	/// Puts a gun into its kind's weapon slot, so the next game starts with it.
	/// </summary>
	public static void SetSpecialGun(GunModel gun)
	{
		ItemsDataBase.Instance.Equip(gun);
	}

	/// <summary>
	/// Smallest and largest values over the guns of a kind, from level 0 to their max level: DPS,
	/// magazine size, range and reload duration (the shortest at max level, the longest at level 0).
	/// The outputs stay as they are when no gun is of that kind.
	/// </summary>
	public static void MaxMinValueOfWeapon(ItemTypes type, ref float dpsMin, ref float dpsMax, ref float maxAmmoMin, ref float maxAmmoMax,
		ref float rangeMin, ref float rangeMax, ref float durationMin, ref float durationMax)
	{
		BaseItemModel[] guns;
		if (!ItemsDataBase.Instance.items.TryGetValue(type, out guns) || guns.Length == 0)
		{
			return;
		}
		dpsMin = maxAmmoMin = rangeMin = durationMin = float.MaxValue;
		dpsMax = maxAmmoMax = rangeMax = durationMax = float.MinValue;
		foreach (BaseItemModel item in guns)
		{
			GunModel gun = item as GunModel;
			if (gun == null)
			{
				continue;
			}
			Widen(gun.DPSLv0, ref dpsMin, ref dpsMax);
			Widen(gun.MaxLevelDPS, ref dpsMin, ref dpsMax);
			Widen(gun.MaxAmmo, ref maxAmmoMin, ref maxAmmoMax);
			Widen(gun.MaxLevelMaxAmmo, ref maxAmmoMin, ref maxAmmoMax);
			Widen(gun.Range, ref rangeMin, ref rangeMax);
			Widen(gun.ReloadDuration, ref durationMin, ref durationMax);
			Widen(gun.MaxLevelReloadDuration, ref durationMin, ref durationMax);
		}
	}

	/// <summary>
	/// Widens [min, max] to hold a value; NaN and infinities are left out.
	/// </summary>
	private static void Widen(float value, ref float min, ref float max)
	{
		if (float.IsNaN(value) || float.IsInfinity(value))
		{
			return;
		}
		min = Math.Min(min, value);
		max = Math.Max(max, value);
	}

	/// <summary>
	/// Sizes and fills a weapon stat bar. A value stands at (value - min) / (maxRange - min) of the
	/// scale, clamped to 0..1: the bar is as long as the max-level value reaches, the main fill
	/// shows the current value and the sub fill the next level's (the current one at max level).
	/// With <paramref name="decimals"/> 1 the values are durations where smaller is better: the caller
	/// passes the range reversed (min is the longest), and the label shows one decimal.
	/// </summary>
	public static void SetLengthChangeSliderValues(FPSGunSlider slider, float current, float next, float max, float min, float maxRange, int decimals = 0)
	{
		float length = ScaleOf(max, min, maxRange);
		float now = ScaleOf(current, min, maxRange);
		float then = (next == 0 || float.IsNaN(next)) ? now : ScaleOf(next, min, maxRange);

		slider.SetSliderLength(length);
		slider.SetSliderValue(length > 0 ? now / length : 0);
		if (slider.subSlider != null)
		{
			slider.SetSubSliderValue(length > 0 ? then / length : 0);
		}
		if (slider.label != null)
		{
			slider.SetLabelText(decimals == 1 ? current.ToString("0.0", CultureInfo.InvariantCulture) : Mathf.RoundToInt(current).ToString(CultureInfo.InvariantCulture));
		}
	}

	private static float ScaleOf(float value, float min, float maxRange)
	{
		if (float.IsNaN(value))
		{
			return 0;
		}
		if (maxRange == min)
		{
			return 1;
		}
		return Mathf.Clamp01((value - min) / (maxRange - min));
	}
	#endregion

	#region Signature
	private static string signature;

	/// <summary>
	/// This installation's signature: the SHA-1 (hex) of an id made at the first start and saved.
	/// Computed on the first call, then cached.
	/// </summary>
	public static string GetSignature()
	{
		if (signature == null)
		{
			string installID = xDataPrefs.Get(UserDocument, "InstallID", string.Empty);
			if (string.IsNullOrEmpty(installID))
			{
				installID = Guid.NewGuid().ToString("N");
				xDataPrefs.Set(UserDocument, "InstallID", installID);
			}
			using (SHA1 sha1 = SHA1.Create())
			{
				byte[] hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(installID));
				StringBuilder sb = new StringBuilder(hash.Length * 2);
				foreach (byte b in hash)
				{
					sb.Append(b.ToString("x2", CultureInfo.InvariantCulture));
				}
				signature = sb.ToString();
			}
		}
		return signature;
	}
	#endregion
}

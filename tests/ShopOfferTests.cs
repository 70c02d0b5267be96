/*
 * Tests sale offers built by the sale manager: store entries, the startup, prepare, special and
 * trial sale actions, the upgrade reminder and the sale views, all through a popup machine built
 * in the constructor. The constructor also records each good's stock so that grants can be
 * measured as differences. Dispose resets the manager's static tick and undoes the startup-sale
 * cache, since both outlive a single test. Rolls picks a seed so that chosen Random.Range(1, 3)
 * results come next, letting tests force which offer a roll selects.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Playmaker.SaleAction;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;
using SaleManager = GameManagerExtension.SaleManager;
using P = GameManagerExtension.SaleManager.Promotion;
using R = UIPopupResult;

/// <summary>Job 7: shop offers, their actions and views.</summary>
public class ShopOfferTests : GameTest
{
	static readonly string[] goods = { "C4", "Decelerate", "Epinephrine", "Health", "Invincible" };
	readonly int[] stock;
	readonly List<bool> results = new List<bool>();
	readonly UIPopup p;

	public ShopOfferTests()
	{
		p = PopupFsm.Build();
		// The stock entries follow the order of goods, which the later difference checks rely on.
		stock = Array.ConvertAll(goods, Stock);
	}

	public override void Dispose()
	{
		SaleManager.tick = P._MAX;
		CACHE.UndoCache(CACHE_ENUM.StartupSale);
		base.Dispose();
	}

	static int Stock(string id)
	{
		return ItemsDataBase.Instance.GetItem(id).ItemsStock;
	}

	static GunModel Gun(string id)
	{
		return ItemsDataBase.Instance.GetGunByID(id);
	}

	/// <summary>Seeds the next Random.Range(1, 3) values.</summary>
	static void Rolls(params int[] rolls)
	{
		// Tries seeds 0, 1, 2 and so on until the next draws from Random.Range(1, 3) match rolls
		// in order, then sets that seed again so the caller draws the same sequence. Every roll
		// must be 1 or 2, the only results Range(1, 3) gives. TrueForAll stops at the first
		// mismatch, so each try consumes draws, and the reseed rewinds them.
		int s = UnityEngine.Random.seed = 0;
		while (!Array.TrueForAll(rolls, r => UnityEngine.Random.Range(1, 3) == r))
			UnityEngine.Random.seed = ++s;
		UnityEngine.Random.seed = s;
	}

	static SaleItem Entry(P promotion)
	{
		// The entry sits under a grid with a scroll view. It is inactive while its promotion is
		// set, so the value is in place before the component's Awake and OnEnable run on
		// activation.
		GameObject go = new GameObject("Entry");
		go.transform.parent = new GameObject("Grid").AddComponent<UIGrid>().transform;
		go.transform.parent.gameObject.AddComponent<UIScrollView>();
		go.SetActive(false);
		go.AddComponent<SaleItem>().promotion = promotion;
		go.SetActive(true);
		return go.GetComponent<SaleItem>();
	}

	[Fact]
	public void StoreEntryBuysAndGrants()
	{
		Engine.RegisterResource("Weapons/_Models/fuqiang05", new GameObject("fuqiang05"));
		UIDropDown notice = new UIDropDown();
		PopupFsm.Fill(notice, null);
		new GameObject("DropDown").AddComponent<PlayMakerFSM>().Fsm.AddState("Idle", notice);
		// 140 gems cover the 130 price, leaving the 20 checked after buying.
		GameManager.PlusOrMinusPlayerDiamond(140);
		SaleItem entry = Entry(P.Halo);
		Assert.True(entry.gameObject.activeSelf);
		entry.ShowSale(results.Add);
		Tick();
		var view = (UISalePackage)p.sale_package;
		Assert.Equal("SalePackage 130 x5", PopupFsm.State + " " + p.price_SalePackage.text + " " + view.lbHealth.text);
		Assert.Equal(Localization.Get("title-Sale-Halo") + Localization.Get("discount3"), view.saleTitle.text + view.spDiscount.spriteName);
		Assert.Equal(1, view.goModel.transform.childCount);
		PopupFsm.Answer(R.OK);
		Assert.True(results[0] && GameManager.PlayerDiamond == 20 && Gun("fuqiang05").IsPurchased);
		// Buying grants five each of the first four goods and none of Invincible.
		Assert.Equal(new[] { 5, 5, 5, 5, 0 }, Array.ConvertAll(goods, g => Stock(g) - stock[Array.IndexOf(goods, g)]));
		Assert.False(entry.gameObject.activeSelf);
		Assert.Equal("Halo", notice.lblName.text);
		Assert.Equal(Localization.Get("msg-purchase-succeed"), p.msg_center.text);
		Assert.Equal(0, view.goModel.transform.childCount);
		AssertRanClean();
	}

	[Fact]
	public void OffersOnlyForUnboughtGuns()
	{
		// Halo offers fuqiang05. Once zhuqiang13 is owned, Thor gives null, and the current info
		// keeps only the default item counts.
		Assert.Equal("fuqiang05", SaleManager.GetSale(P.Halo).Gun.ID);
		Assert.Equal("fuqiang05title-Sale-Halo", SaleManager.GunID + SaleManager.GetCurrentInfo().Title);
		Gun("zhuqiang13").IsPurchased = true;
		Assert.Null(SaleManager.GetSale(P.Thor));
		SaleManager.SPInfo i = SaleManager.GetCurrentInfo();
		Assert.Equal(new object[] { null, 0, 0, 5, 5, 0 }, new object[] { i.Title, i.Price, i.Discount, i.C4, i.Health, i.Invincible });
		// Both promotions on this line give no sale, one of them being an undefined enum value.
		Assert.Null(SaleManager.GetSale(P.AdColony) ?? SaleManager.GetSale((P)42));
		Assert.Equal(UIPopup.Type.SaleItems, SaleManager.GetSale(P.Items).PopupType);
		i = SaleManager.GetCurrentInfo();
		Assert.Equal(new object[] { "title-Sale-Items", 20, 2, 5, 5 }, new object[] { i.Title, i.Price, i.Discount, i.Epinephrine, i.Invincible });
	}

	[Fact]
	public void StoreEntryFailurePaths()
	{
		// Cancelling the offer fails. Then, twice, accepting without gems leads to the
		// not-enough-diamonds page, and both its Cancel and its OK end in failure. That gives
		// three false results, with stock untouched.
		SaleItem entry = Entry(P.Items);
		entry.ShowSale(results.Add);
		Tick();
		Assert.Equal("x5", ((UISaleItems)p.sale_items).lbInvincible.text);
		PopupFsm.Answer(R.Cancel);
		foreach (R shop in new[] { R.Cancel, R.OK })
		{
			entry.ShowSale(results.Add);
			Tick();
			PopupFsm.Answer(R.OK);
			Assert.Equal("NotEnoughDiamonds", PopupFsm.State);
			PopupFsm.Answer(shop, 3);
		}
		Assert.Equal(Localization.Get("msg-purchase-failed"), p.msg_center.text);
		Assert.Equal(new[] { false, false, false }, results);
		Assert.Equal(stock[4], Stock("Invincible"));
	}

	[Fact]
	public void StartupSaleRollsOncePerRun()
	{
		// While the guide is running, the startup sale shows nothing.
		GameManager.IsGuiding = true;
		Run(new StartupSale { promotion = P.Items });
		GameManager.IsGuiding = false;
		Assert.Equal("Idle", PopupFsm.State);
		// The forced rolls choose the offers. Here the Items offer appears, and cancelling it is
		// followed by the VIP offer at $9.99.
		Rolls(1, 1);
		PlayMakerFSM fsm = Run(new StartupSale { promotion = P.Items });
		Assert.Equal("SaleItems", PopupFsm.State);
		PopupFsm.Answer(R.Cancel);
		Assert.Equal("Done", fsm.ActiveStateName);
		Assert.Equal("SaleVIP $9.99 " + Localization.Get("title-Sale-VIP"), PopupFsm.State + " " + p.price_SaleVIP.text + " " + p.sale_vip.saleTitle.text);
		PopupFsm.Answer(R.OK, 3);
		// Accepting the VIP offer here does not set RemoveAds.
		Assert.False(GameManager.RemoveAds);
		// A second run shows nothing until the startup-sale cache is undone. After that, rolls 2
		// and 1 pick the VIP offer.
		Run(new StartupSale());
		Assert.Equal("Idle", PopupFsm.State);
		CACHE.UndoCache(CACHE_ENUM.StartupSale);
		Rolls(2, 1);
		Run(new StartupSale());
		Assert.Equal("SaleVIP", PopupFsm.State);
	}

	[Fact]
	public void PrepareSaleByChapterAndLevel()
	{
		// Chapter 2, level 3 with a roll of 1 offers the gold pack. The later cases show that
		// chapter 1, level 4 offers VIP on roll 1 and nothing on roll 2, and that level 5 offers
		// nothing.
		GameManager.CurrentPlayingGameMap = new GameMapModel { Chapter = "Chapter2", UnLockIndex = 3 };
		PrepareSale.ShowSale = true;
		Rolls(1);
		PlayMakerFSM fsm = Run(new PrepareSale());
		var gold = (UISaleGoldPack)p.sale_goldpack;
		// The coin bonus is formatted with N0 in the current culture, so the expectation formats
		// it the same way.
		Assert.Equal("$4.99 x80 x70 x" + 100000.ToString("N0"), string.Join(" ", p.price_SaleGoldPack.text, gold.lbDiamond.text, gold.lbAddDiamond.text, gold.lbAddCoin.text));
		PopupFsm.Answer(R.Cancel);
		Assert.Equal("Done", fsm.ActiveStateName);
		Assert.Equal("Done", Run(new PrepareSale()).ActiveStateName);
		GameManager.CurrentPlayingGameMap.Chapter = "Chapter1";
		GameManager.CurrentPlayingGameMap.UnLockIndex = 4;
		PrepareSale.ShowSale = true;
		Rolls(1);
		Run(new PrepareSale());
		Assert.Equal("SaleVIP", PopupFsm.State);
		PopupFsm.Answer(R.Cancel);
		PrepareSale.ShowSale = true;
		Rolls(2);
		Assert.Equal("Done", Run(new PrepareSale()).ActiveStateName);
		Assert.Equal("Idle", PopupFsm.State);
		GameManager.CurrentPlayingGameMap.UnLockIndex = 5;
		PrepareSale.ShowSale = true;
		Rolls(1);
		Assert.Equal("Done", Run(new PrepareSale()).ActiveStateName);
		Assert.Equal("Idle", PopupFsm.State);
	}

	[Fact]
	public void SpecialSaleAdvancesAndGrants()
	{
		// With Halo owned, the special sale moves tick to Thor, and buying leaves 10 of the 130
		// gems.
		Gun("fuqiang05").IsPurchased = true;
		GameManager.PlusOrMinusPlayerDiamond(130);
		PlayMakerFSM fsm = Run(new GOSSpecialSale());
		Assert.Equal(P.Thor, SaleManager.tick);
		Assert.Equal(Localization.Get("title-Sale-Thor"), p.sale_package.saleTitle.text);
		PopupFsm.Answer(R.OK);
		Assert.Equal(10u, GameManager.PlayerDiamond);
		// The second OK completes the grant: the gun is owned and C4 is up by 5.
		PopupFsm.Answer(R.OK);
		Assert.True(Gun("zhuqiang13").IsPurchased);
		Assert.Equal(stock[0] + 5, Stock("C4"));
		Assert.Equal("Done", fsm.ActiveStateName);
		// Another run advances tick to GoldAK47, and cancelling buys nothing.
		fsm = Run(new GOSSpecialSale());
		Assert.Equal(P.GoldAK47, SaleManager.tick);
		PopupFsm.Answer(R.Cancel);
		Assert.Equal("Done", fsm.ActiveStateName);
		Assert.False(Gun("zhuqiang14").IsPurchased);
	}

	[Fact]
	public void TrialSaleSellsOrPointsToSignIn()
	{
		Assert.Equal("Done", Run(new GOSTrialSale { IsOnTrial = false }).ActiveStateName);
		GameManager.CurrentPlayingGameMap = new GameMapModel { RecommendGun = "fuqiang05" };
		// The recommended gun drives the trial page. After OK the gun is owned, gems drop to 4 and
		// the action is done.
		GameManager.PlusOrMinusPlayerDiamond(30);
		PlayMakerFSM fsm = Run(new GOSTrialSale { IsOnTrial = true });
		Assert.Equal("TrialSale " + Localization.Get("title-TrialDone"), PopupFsm.State + " " + p.title.text);
		Assert.Equal(Localization.Get("msg-TrialDone") + "\n" + GameManager.GetDiscountString("Halo"), p.msg_NormalSale.text);
		var normal = (UINormalSale)p.normal_sale;
		Assert.Equal("Halo 36", normal.lbName.text + " " + normal.lbGunPrice.text);
		PopupFsm.Answer(R.OK);
		Assert.True(Gun("fuqiang05").IsPurchased && GameManager.PlayerDiamond == 4 && fsm.ActiveStateName == "Done");
		// This recommended gun is shown on the 3D view. Cancelling sets the global finish UI to
		// Show7Day.
		GameManager.CurrentPlayingGameMap.RecommendGun = "zhuqiang11";
		fsm = Run(new GOSTrialSale { IsOnTrial = true });
		Assert.Equal("Horizontal Frostwolf", PopupFsm.State + " " + ((UIView3D)p.view_3d).lbName.text);
		Assert.Null(GameManager.View3DMsg);
		PopupFsm.Answer(R.Cancel);
		Assert.Equal(FSM_Enum.UI.Show7Day, FsmVariables.GlobalVariables.GetFsmInt("GAME/FinishUI").Value);
		Assert.Equal("Done", fsm.ActiveStateName);
	}

	[Fact]
	public void RemindUpgradeFinishesOnOk()
	{
		// A host machine named UI_FSM_Host, registered as ActiveUI/Major, lets the test see
		// whether GAME/FINISH was sent. Only OK moves it to Over.
		PlayMakerFSM host = new GameObject("Major").AddComponent<PlayMakerFSM>();
		host.FsmName = "UI_FSM_Host";
		host.Fsm.AddState("Run");
		host.Fsm.AddState("Over");
		host.Fsm.AddTransition("Run", "GAME/FINISH", "Over");
		FsmVariables.GlobalVariables.GetFsmGameObject("ActiveUI/Major").Value = host.gameObject;
		GameManager.CurrentPlayingGameMap = new GameMapModel { RecommendGun = "zhuqiang13" };
		PlayMakerFSM fsm = Run(new GOSRemindUpgrade());
		Assert.Equal("Alert" + Localization.Get("title-RemindUpgrade"), PopupFsm.State + p.title.text);
		PopupFsm.Answer(R.Cancel);
		Assert.Equal("Done Run", fsm.ActiveStateName + " " + host.ActiveStateName);
		fsm = Run(new GOSRemindUpgrade());
		PopupFsm.Answer(R.OK);
		Assert.Equal("Done Over", fsm.ActiveStateName + " " + host.ActiveStateName);
		Assert.Equal(FSM_Enum.UI.RemindUpgrade, FsmVariables.GlobalVariables.GetFsmInt("GAME/FinishUI").Value);
	}

	[Fact]
	public void SaleViewsDrawOrOpenNoPage()
	{
		UIPopup.ShowCustomized(UIPopup.Type.NormalSale, "m", null);
		Tick(2);
		Assert.Equal("Idle", PopupFsm.State);
		SaleManager.GetSale(P.Halo);
		UIPopup.ShowCustomized(UIPopup.Type.SpecialSale, "99", null);
		Tick();
		var special = (UISpecialSale)p.special_sale;
		// Range 200 in pistols' 50..250: 3/4 of the bar past its 32 head.
		Assert.Equal(Localization.Get("title-SpecialSale-Halo") + " 182 200", special.saleTitle.text + " "
			+ special.gunRange.GetComponent<UISlider>().backgroundWidget.width + " " + special.gunRange.label.text);
		PopupFsm.Answer(R.OK);
		// The 3D view draws its message once.
		GameManager.View3DMsg = new GameManager.View3DMessage { AllyID = "1" };
		UIPopup.ShowCustomized(UIPopup.Type.Vertical, "m", null);
		UIPopup.ShowCustomized(UIPopup.Type.Vertical, "m", null);
		Tick();
		Assert.Equal(ItemsDataBase.Instance.GetAlly("1").LocalizedName, ((UIView3D)p.view_3d).lbName.text);
		PopupFsm.Answer(R.OK);
		Assert.Equal("Idle", PopupFsm.State);
	}

	[Fact]
	public void WeaponPanelPrices()
	{
		UISaleWeapon w = new GameObject("W").AddComponent<UISaleWeapon>();
		PopupFsm.Fill(w, w.transform);
		w.Draw("zhuqiang13");
		// Thor's price shows as 30 and its sprite is on. The second Draw hides the sprite and logs
		// that Thor has no SKU.
		Assert.True(w.lbGunName.text + w.lbGunPrice.text == "Thor30" && w.sprite.enabled);
		w.Draw("zhuqiang13", true);
		Assert.False(w.sprite.enabled);
		Assert.Contains("[Error] Undefine IAPSKU:Thor", Engine.Log);
	}
}

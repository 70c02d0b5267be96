using System;
using System.Collections.Generic;
using Assets.Scripts.Playmaker.SaleAction;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;
using SaleManager = GameManagerExtension.SaleManager;
using P = GameManagerExtension.SaleManager.Promotion;

/// <summary>Job 7: shop offers, their FSM actions and their popup views.</summary>
public class ShopOfferTests : GameTest, IDisposable
{
	static readonly string[] goods = { "C4", "Decelerate", "Epinephrine", "Health", "Invincible" };
	readonly int[] stock = Array.ConvertAll(goods, Stock);
	readonly Dictionary<GunModel, bool> bought = new Dictionary<GunModel, bool>();
	readonly List<bool> results = new List<bool>();
	UIPopup p;

	public ShopOfferTests()
	{
		foreach (P promotion in Enum.GetValues(typeof(P)))
		{
			GunModel gun = ItemsDataBase.Instance.GetGunByID(SaleManager.GetInfo(promotion).Gun ?? "");
			if (gun != null)
				bought[gun] = gun.IsPurchased;
		}
		p = PopupFsm.Build();
		Tick();
	}

	void IDisposable.Dispose()
	{
		foreach (var b in bought)
			b.Key.IsPurchased = b.Value;
		for (int i = 0; i < goods.Length; i++)
			ItemsDataBase.Instance.GetItem(goods[i]).ItemsStock = stock[i];
		SaleManager.tick = P._MAX;
		CACHE.UndoCache(CACHE_ENUM.StartupSale);
		GameManager.CurrentPlayingGameMap = null;
		GameManager.NormalSaleGun = null;
		Dispose();
	}

	static int Stock(string id)
	{
		return ItemsDataBase.Instance.GetItem(id).ItemsStock;
	}

	static GunModel Gun(string id)
	{
		return ItemsDataBase.Instance.GetGunByID(id);
	}

	/// <summary>An FSM whose first state runs the action and goes to "Done" when it finishes.</summary>
	static PlayMakerFSM Run(FsmStateAction action)
	{
		PlayMakerFSM fsm = new GameObject("Sale").AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Act", action);
		fsm.Fsm.AddState("Done");
		fsm.Fsm.AddTransition("Act", Fsm.FinishedEvent, "Done");
		Tick();
		return fsm;
	}

	/// <summary>Seeds Random so that the next Random.Range(1, 3) calls give these values.</summary>
	static void Rolls(params int[] rolls)
	{
		for (int s = 0; ; s++)
		{
			UnityEngine.Random.seed = s;
			if (Array.TrueForAll(rolls, r => UnityEngine.Random.Range(1, 3) == r))
			{
				UnityEngine.Random.seed = s;
				return;
			}
		}
	}

	static SaleItem Entry(P promotion)
	{
		GameObject grid = new GameObject("Grid");
		grid.AddComponent<UIGrid>();
		grid.AddComponent<UIScrollView>();
		GameObject go = new GameObject(promotion.ToString());
		go.transform.parent = grid.transform;
		go.SetActive(false);
		SaleItem item = go.AddComponent<SaleItem>();
		item.promotion = promotion;
		go.SetActive(true);
		return item;
	}

	void Answer(UIPopupResult r, int frames = 1)
	{
		PopupFsm.Answer(r);
		Tick(frames);
	}

	[Fact]
	public void StoreEntryBuysTheHaloPackAndGrantsItsGoods()
	{
		GameObject model = new GameObject("fuqiang05");
		model.SetActive(false);
		Engine.RegisterResource("Weapons/_Models/fuqiang05", model);
		model.SetActive(true);
		UIDropDown notice = new UIDropDown();
		PopupFsm.Fill(notice, null);
		new GameObject("DropDown").AddComponent<PlayMakerFSM>().Fsm.AddState("Idle", notice);
		GameManager.PlusOrMinusPlayerDiamond(140);
		SaleItem entry = Entry(P.Halo);
		Assert.True(entry.gameObject.activeSelf);

		entry.ShowSale(results.Add);
		Tick();
		var view = (UISalePackage)p.sale_package;
		Assert.Equal("SalePackage", PopupFsm.State);
		Assert.Equal("130", p.price_SalePackage.text);
		Assert.Equal(Localization.Get("title-Sale-Halo"), view.saleTitle.text);
		Assert.Equal(Localization.Get("discount3"), view.spDiscount.spriteName);
		Assert.Equal("x5", view.lbHealth.text);
		Assert.Equal(1, view.goModel.transform.childCount);
		Answer(UIPopupResult.OK);
		Assert.Equal(new[] { true }, results);
		Assert.Equal(20u, GameManager.PlayerDiamond);
		Assert.True(Gun("fuqiang05").IsPurchased);
		Assert.Equal(new[] { 5, 5, 5, 5, 0 }, Array.ConvertAll(goods, g => Stock(g) - stock[Array.IndexOf(goods, g)]));
		Assert.False(entry.gameObject.activeSelf);
		Assert.Equal("Halo", notice.lblName.text);
		Assert.Equal(Localization.Get("msg-purchase-succeed"), p.msg_center.text);
		Assert.Equal(0, view.goModel.transform.childCount);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("[Exception]"));
	}

	[Fact]
	public void OffersExistOnlyForFoundUnboughtGunsAndInfoFollowsThePromotion()
	{
		foreach (P gunSale in new[] { P.Halo, P.Thor, P.GoldAK47, P.Frostwolf, P.GoldM82A1, P.AT4CS })
		{
			SaleManager.Sale sale = SaleManager.GetSale(gunSale);
			Assert.Equal(SaleManager.GetInfo(gunSale).Gun, sale.Gun.ID);
			Assert.Equal(sale.Gun.ID, SaleManager.GunID);
			Assert.Equal(UIPopup.Type.SalePackage, sale.PopupType);
			Assert.Equal("title-Sale-" + gunSale, SaleManager.GetCurrentInfo().Title);
		}
		Gun("zhuqiang13").IsPurchased = true;
		Assert.Null(SaleManager.GetSale(P.Thor));
		Assert.Equal("", SaleManager.GunID);
		SaleManager.SPInfo none = SaleManager.GetCurrentInfo();
		Assert.Equal(new object[] { null, 0, 0, 5, 5, 0 }, new object[] { none.Title, none.Price, none.Discount, none.C4, none.Health, none.Invincible });
		Assert.Null(SaleManager.GetSale(P.AdColony));
		Assert.Null(SaleManager.GetSale((P)42));
		Assert.Equal(UIPopup.Type.SaleItems, SaleManager.GetSale(P.Items).PopupType);
		SaleManager.SPInfo items = SaleManager.GetCurrentInfo();
		Assert.Equal(new object[] { "title-Sale-Items", 20, 2, 5, 5 }, new object[] { items.Title, items.Price, items.Discount, items.Epinephrine, items.Invincible });
	}

	[Fact]
	public void StoreEntryReportsCancelNoAnswerAndUnpaidAsFailure()
	{
		SaleItem entry = Entry(P.Items);
		entry.ShowSale(results.Add);
		Tick();
		Assert.Equal("x5", ((UISaleItems)p.sale_items).lbInvincible.text);
		Answer(UIPopupResult.Cancel);
		entry.ShowSale(results.Add);
		Tick();
		Answer(UIPopupResult.OK);
		Assert.Equal("NotEnoughDiamonds", PopupFsm.State);
		Answer(UIPopupResult.Cancel, 3);
		Assert.Equal("Idle", PopupFsm.State);
		entry.ShowSale(results.Add);
		Tick();
		Answer(UIPopupResult.OK);
		Answer(UIPopupResult.OK, 3);
		Assert.Equal(Localization.Get("msg-purchase-failed"), p.msg_center.text);
		Assert.Equal(new[] { false, false, false }, results);
		Assert.Equal(stock[4], Stock("Invincible"));
		Assert.Equal(10u, GameManager.PlayerDiamond);
	}
}

/*
 * Checks the game's item tables as ItemsDataBase and DatabaseManager read them. This covers gun
 * and ally stats worked out per level, saving of purchase, equip, level and stock, and spending
 * items. It also covers the refunds and resets InitializeGuide applies at each guide step.
 * Expected figures are written as the formulas they come from.
 */
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

/// <summary>Job 4: guns, allies and items from FPS03.db, their formulas, saved state, use and the guide's refunds.</summary>
public class ArsenalTests : GameTest
{
	static ItemsDataBase Db { get { return ItemsDataBase.Instance; } }

	[Fact]
	public void ArsenalLoadsWithLevelledStatsAndPrices()
	{
		GunModel m4 = Db.GetGunByID("zhuqiang03");
		Assert.Equal(new[] { "zhuqiang02", "zhuqiang03", "zhuqiang11", "zhuqiang13", "zhuqiang14" }, Db.items[ItemTypes.PrimaryWeapon].Select(g => g.ID));
		Assert.Equal(new GunModel[] { m4, Db.GetGunByID("fuqiang01"), null }, Db.GetEquipedGuns());
		Assert.Equal(new[] { 1, 10 }, new[] { m4.CurrentLevel, m4.MaxLevel });
		// Damage grows by 5% of the base 25 per level: 26.25 at level 1, 27.5 at level 2 and 37.5
		// at the max level 10.
		Assert.Equal(25 * 1.05f, m4.CurrentDamage, 3);
		Assert.Equal(25 * 1.1f, m4.NextLevelDamage, 3);
		Assert.Equal(25 * 1.5f, m4.MaxLevelDamage, 3);
		Assert.Equal(710f, m4.FrequencyPerMin);
		Assert.Equal(32, m4.CurrentMaxAmmo);
		// Reload time shrinks 5% per level: 2.2 × 0.95 = 2.09 s at level 1.
		Assert.Equal(2.2f * 0.95f, m4.CurrentReloadDuration, 4);
		// DPS = damage × magazine × rounds per minute / (60 × (magazine − 1) + rate × reload) ×
		// 1.05. At level 1 that is 596400 / (1860 + 1483.9) × 1.05 ≈ 187.27. The magazine gains 2
		// per level and the rate 10 per level, reaching 50 and 800 at level 10.
		Assert.Equal(26.25f * 32 * 710 / (60 * 31 + 710 * 2.09f) * 1.05f, m4.DPS, 2);
		Assert.Equal(27.5f * 34 * 720 / (60 * 33 + 720 * 1.98f) * 1.05f, m4.NextLevelDPS, 2);
		Assert.Equal(37.5f * 50 * 800 / (60 * 49 + 800 * 1.1f) * 1.05f, m4.MaxLevelDPS, 2);
		Assert.Equal(new[] { 2600, 10, 40, 40 }, new[] { m4.CurrentUpgradePrice, m4.CurrentUpgradeSuccessRate, m4.DiamondPrice, m4.DiscountDiamondPrice });
		// With ally 2, the magazine is 32 × 1.2 = 38.4 and the critical factor is 1 + 0.1: ally
		// 2's +5% on top of the 0.05 behind the 1.05 above. Two guns double it, and the expected
		// add is the difference from the single-gun DPS.
		float d = 26.25f, c = 0.1f, m = 32 * 1.2f;
		m4.Count = 2;
		Assert.Equal(d * m * 710 / (60 * (m - 1) + 710 * 2.09f) * (1 + c) * 2 - m4.DPS, m4.CalculateDPSAdd(Db.GetAlly("2")), 1);
		// The success rate falls from 10 at level 1 to 3 at level 7, and at max level every
		// next-level figure reads 0.
		m4.CurrentLevel = 7;
		Assert.Equal(3, m4.CurrentUpgradeSuccessRate);
		m4.CurrentLevel = 10;
		Assert.Equal(new[] { 0f, 0f, 0f, 0f }, new[] { m4.NextLevelDamage, m4.NextLevelMaxAmmo, m4.NextLevelReloadDuration, m4.NextLevelDPS });

		// Secondary guns keep their magazine, rockets reload at half the rate; discounts and sign-in flags.
		Assert.Equal(8, Db.GetGunByID("fuqiang01").CurrentMaxAmmo);
		Assert.Equal(3f * 0.975f, Db.GetGunByID("hjt03").CurrentReloadDuration, 4);
		Assert.Equal(36, Db.GetGunByID("fuqiang05").DiscountDiamondPrice);
		Assert.True(Db.GetGunByID("zhuqiang11").IsSignInRewards);
		Assert.False(m4.IsSignInRewards);

		AllyModel mike = Db.GetAlly("1"), anna = Db.GetAlly("2");
		Assert.Equal(new[] { 320f, 33f, 480f, 300f, 500f }, new[] { mike.CurrentParam(AllyModel.Attributes.HP), mike.CurrentParam(AllyModel.Attributes.Damage),
			mike.CurrentUpgradePrice, mike.MinLevelParam(AllyModel.Attributes.HP), mike.MaxLevelParam(AllyModel.Attributes.HP) });
		// 33 × 3 / 3.4 × 60 ≈ 1747.06.
		Assert.Equal(33f * 3 / 3.4f * 60, mike.CurrentParam(AllyModel.Attributes.DPS), 2);
		Assert.Equal("Squad damage +10%. Own damage +5%. ", mike.Skills.Description);
		Assert.Equal("Squad critical chance +5%. Squad magazine +20%. Restores 5 HP to the squad every 10 s. Restores 10 HP to itself every 8 s. ", anna.Skills.Description);
		Assert.Equal(1, Db.GetItem("Health").ItemsStock);
	}

	[Fact]
	public void PurchaseEquipLevelAndStockAreSavedAfterInitAndComeBackAfterARestart()
	{
		GunModel eagle = Db.GetGunByID("fuqiang02");
		eagle.IsPurchased = true;
		// Equipping the Eagle takes the secondary slot from fuqiang01.
		Db.Equip(eagle);
		eagle.CurrentLevel = 3;
		AllyModel anna = Db.GetAlly("2");
		anna.IsPurchased = true;
		Db.Equip(anna);
		Db.Equip(Db.GetAlly("1"));
		// Level 11 is not kept: after the restart this ally reads level 4.
		anna.CurrentLevel = 4;
		anna.CurrentLevel = 11;
		Db.GetItem("Health").ItemsStock = 5;
		Assert.False(Db.GetGunByID("fuqiang01").IsEquiped);
		Assert.Equal(new[] { anna, Db.GetAlly("1") }, Db.GetEquipedAllies());
		// Unequipped again, so IdxEquiped reads 0 after the restart.
		Db.Equip(anna, false);

		// A model fills from its row without saving; only after Init does it load and save.
		GunModel row = DatabaseManager.GetByIdAndTable<GunModel>("fuqiang02", "Guns");
		row.CurrentLevel = 7;
		row.Init();
		Assert.Equal(3, row.CurrentLevel);

		// From here, fresh models read from the tables stand for the restarted game, and each gets
		// its saved state in Init.
		Application.persistentDataPath = Application.persistentDataPath;
		GunModel gun = DatabaseManager.GetByIdAndTable<GunModel>("fuqiang02", "Guns");
		GunModel pistol = DatabaseManager.GetByIdAndTable<GunModel>("fuqiang01", "Guns");
		AllyModel ally = DatabaseManager.GetByIdAndTable<AllyModel>("2", "Allies");
		ItemModel item = DatabaseManager.GetByIdAndTable<ItemModel>("Health", "Items");
		foreach (BaseItemModel model in new BaseItemModel[] { gun, pistol, ally, item })
			model.Init();
		Assert.Equal(new object[] { true, true, 3, false, true, 0, 4, 5 },
			new object[] { gun.IsPurchased, gun.IsEquiped, gun.CurrentLevel, pistol.IsEquiped, ally.IsPurchased, ally.IdxEquiped, ally.CurrentLevel, item.ItemsStock });
	}

	[Fact]
	public void UsingAnItemSpendsStockThenDiamondsElseFailsWithOneCallback()
	{
		// In the toast FSM, Idle runs the UIToast action and UI_Toast/Show moves to Show. There
		// Record logs the text and sprite, then finishes straight back to Idle.
		List<string> toasts = new List<string>();
		GameObject t = Child(new GameObject("Toasts"), "Toast");
		UIToast toast = new UIToast { uiCamera = t.AddComponent<Camera>(), msg = t.AddComponent<UILabel>(), sprite = t.AddComponent<UISprite>() };
		PlayMakerFSM fsm = t.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Idle", toast);
		fsm.Fsm.AddState("Show", new Record { done = () => toasts.Add(toast.msg.text + " " + toast.sprite.spriteName) });
		fsm.Fsm.AddTransition("Idle", "UI_Toast/Show", "Show");
		fsm.Fsm.AddTransition("Show", Fsm.FinishedEvent, "Idle");
		Tick();

		ItemModel health = Db.GetItem("Health"), revive = Db.GetItem("Revive");
		List<bool> results = new List<bool>();
		health.Use(results.Add);
		health.Use(results.Add);
		revive.Use(results.Add);
		// Ticks until a whole tick adds no toast, and n starts at -1 so at least one tick runs. If
		// the ticks bring the count to 1, then 2, then 2, the loop stops after the third.
		for (int n = -1; n != toasts.Count; Tick())
			n = toasts.Count;
		// All three uses succeed, both stocks end at 0, and the last toast shows a 5-gem charge.
		Assert.Equal(new[] { true, true, true }, results);
		Assert.Equal(new[] { 0, 0 }, new[] { health.ItemsStock, revive.ItemsStock });
		Assert.Equal(5u, GameManager.PlayerDiamond);
		Assert.Equal("-5 gems", toasts.Last());

		// Short of diamonds: the shortage popup's purchase goes unpaid, or with no store the failure message shows.
		revive.Use(results.Add);
		Tick(3);
		IAP.IAPInitialize.StoreIsUndefined = true;
		revive.Use(results.Add);
		Tick(3);
		// Both shortages fail without touching the 5 diamonds, and only the first reaches the
		// purchase, so exactly one not-paid line is logged.
		Assert.Equal(new[] { true, true, true, false, false }, results);
		Assert.Equal(5u, GameManager.PlayerDiamond);
		Assert.Single(Engine.Log, l => l.EndsWith("purchase DiamondPack not paid"));
	}

	[Fact]
	public void GuideStepsRefundAndReEquip()
	{
		GunModel colt = Db.GetGunByID("fuqiang01"), eagle = Db.GetGunByID("fuqiang02"), mp5 = Db.GetGunByID("zhuqiang02");
		AllyModel mike = Db.GetAlly("1"), anna = Db.GetAlly("2");
		colt.CurrentLevel = 3;
		eagle.IsPurchased = mp5.IsPurchased = mike.IsPurchased = anna.IsPurchased = true;
		Db.Equip(eagle);
		Db.Equip(mp5);
		eagle.CurrentLevel = mp5.CurrentLevel = 2;
		Db.Equip(mike);
		Db.Equip(anna);
		anna.CurrentLevel = 3;
		// Baseline cash; each guide step below is checked as refunds on top of it.
		uint cash = GameManager.PlayerCash;
		GameManager.IsGuiding = true;
		Guide(1);
		Assert.Equal(cash, GameManager.PlayerCash);
		// Step 2 resets the Colt from level 3 to 1, equips it in the Eagle's place and refunds
		// 3600 + 2400 = 6000.
		Guide(2);
		Assert.Equal(new object[] { 1, true, false, cash + 3600 + 2400 }, new object[] { colt.CurrentLevel, colt.IsEquiped, eagle.IsEquiped, GameManager.PlayerCash });
		// The Eagle is equipped again. Step 3 leaves it alone, and step 4 unbuys it, resets it to
		// level 1 and re-equips the Colt for 5600.
		Db.Equip(eagle);
		// Step 3 unbuys the MP5 and Anna, resets both to level 1, equips zhuqiang03 and empties
		// both ally slots, while Mike stays bought. Cash reaches baseline + 20220, which is 14220
		// more than after step 2.
		Guide(3);
		Assert.Equal(new object[] { false, 1, true, false, 1, true, cash + 6000 + 4400 + 9820 },
			new object[] { mp5.IsPurchased, mp5.CurrentLevel, Db.GetGunByID("zhuqiang03").IsEquiped, anna.IsPurchased, anna.CurrentLevel, mike.IsPurchased, GameManager.PlayerCash });
		Assert.Equal(new AllyModel[2], Db.GetEquipedAllies());
		// Repeating step 3 refunds nothing.
		Guide(3);
		Assert.Equal(cash + 20220, GameManager.PlayerCash);
		Guide(4);
		Assert.Equal(new object[] { false, 1, true, cash + 20220 + 5600 }, new object[] { eagle.IsPurchased, eagle.CurrentLevel, colt.IsEquiped, GameManager.PlayerCash });
		AssertRanClean();
	}

	[Fact]
	public void DatabaseManagerReadsRowsWithEnumsByNameAndNoRowForAMissingId()
	{
		// Infinity and LevelMode are read from their names in the table, and a missing id gives
		// null instead of a row.
		GameMapModel map = DatabaseManager.GetByIdAndTable<GameMapModel>("map-1-3", "GameMaps");
		Assert.Equal(new object[] { MapMode.Chapter, LevelMode.Zombie, "zhuqiang02" }, new object[] { map.Infinity, map.LevelMode, map.RecommendGun });
		Assert.Equal(15f, DatabaseManager.GetAllByTable<AllyLevels>("AllyLevels")[1].Damage);
		Assert.Null(DatabaseManager.GetByIdAndTable<GunModel>("none", "Guns"));
	}

	/// <summary>
	/// Stores the guide index under Guide/GuideIdx, runs InitializeGuide and destroys its object
	/// afterwards.
	/// </summary>
	void Guide(int step)
	{
		xDataPrefs.Set("Guide", "GuideIdx", step);
		Object.Destroy(Run(new InitializeGuide()).gameObject);
	}

	/// <summary>
	/// An action that calls done on entry and finishes at once, so its state passes straight on
	/// through its FINISHED transition.
	/// </summary>
	class Record : FsmStateAction
	{
		public System.Action done;

		public override void OnEnter()
		{
			done();
			Finish();
		}
	}
}

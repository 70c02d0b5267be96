/*
 * Drives the store's item detail screen by calling UIModelState's button methods directly and
 * reading the widgets back. Open builds a UIModelState on a fresh object, fills its widget fields
 * and adds one StoreItemDetail state per item type, each reached by a global event with the type's
 * name; the first tick enters the weapon state. Panel flattens the labels and active flags into
 * one string, so each assertion pins the whole screen at once.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 21: the store detail screen driven through UIModelState's buttons.</summary>
public class StoreScreenTests : GameTest
{
	UIModelState ui;

	/// <summary>Name, level, unlock text, prices, then 0/1 for beforeBuy afterBuy equiped btnEuip btnDiseuip btnUpgrade goUpgraded tagLock btnSignInRewards.</summary>
	string Panel()
	{
		// Flag order matches the summary above; each flag is activeSelf, not whether the object
		// shows in the hierarchy.
		string on = string.Concat(new[] { ui.beforeBuy, ui.afterBuy, ui.equiped, ui.btnEuip, ui.btnDiseuip, ui.btnUpgrade, ui.goUpgraded, ui.tagLock, ui.btnSignInRewards }.Select(g => g.activeSelf ? "1" : "0"));
		return string.Join("|", ui.lblName.text, ui.lblLevel.text, ui.lblUnlockLevel.text, ui.lblCashPrice.text, ui.lblDiamondPrice.text, ui.lblUpgradePrice.text, on);
	}

	/// <summary>The store screen: a detail state for guns, allies and items.</summary>
	PlayMakerFSM Open()
	{
		GameObject go = new GameObject("Store");
		ui = go.AddComponent<UIModelState>();
		PopupFsm.Fill(ui, go.transform);
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		foreach (ItemTypes type in new[] { ItemTypes.PrimaryWeapon, ItemTypes.Ally, ItemTypes.Item })
		{
			fsm.Fsm.AddState(type.ToString(), new StoreItemDetail { itemType = type });
			fsm.Fsm.AddGlobalTransition(type.ToString(), type.ToString());
		}
		Tick();
		return fsm;
	}

	[Fact]
	public void PlayerBrowsesBuysWithCoinsAndEquips()
	{
		Open();
		// The first gun starts owned and equipped: afterBuy, equiped and btnUpgrade are on.
		Assert.Equal("M4A1|Lv.1||4000|40|2600|011001000", Panel());
		ui.Previous();
		GameManager.PlusOrMinusPlayerCash(1000);
		ui.PurchaseWithCoins();
		Assert.Equal("MP5|Lv.1||2000|20|2400|011001000", Panel());
		ui.Next();
		ui.Equip(true);
		// Equip(true) on the gun shown moves the equip onto it and off the other one.
		Assert.True(ItemsDataBase.Instance.GetGunByID("zhuqiang03").IsEquiped && !ItemsDataBase.Instance.GetGunByID("zhuqiang02").IsEquiped);
	}

	[Fact]
	public void GunsShortOfMoneyGoToBillingUpgradeToTheMaxAndALockedSignInGunSellsForDiamonds()
	{
		Open();
		ui.Previous();
		// Only beforeBuy is on while MP5 is unowned.
		Assert.Equal("MP5|Lv.1||2000|20|2400|100000000", Panel());
		ui.PurchaseWithCoins();
		Tick(2);
		// With 1000 cash against a 2000 price the purchase goes to billing, and after two frames
		// nothing has been charged.
		Assert.Equal(new[] { 1000u, 10u }, new[] { GameManager.PlayerCash, GameManager.PlayerDiamond });
		GameManager.PlusOrMinusPlayerCash(1000 + 52800);
		ui.PurchaseWithCoins();
		GameManager.PlusOrMinusPlayerDiamond(110);
		for (int i = 0; i < 10; i++)
			ui.Upgrade();
		// The ten upgrades use up exactly the cash and diamonds given.
		Assert.Equal(new[] { 0u, 0u }, new[] { GameManager.PlayerCash, GameManager.PlayerDiamond });
		GameManager.PlusOrMinusPlayerCash(20000);
		ui.Upgrade();
		// At Lv.10 the upgrade price is empty and goUpgraded replaces btnUpgrade.
		Assert.Equal("MP5|Lv.10||2000|20||011000100", Panel());
		ui.Next();
		ui.Next();
		// This gun shows tagLock, btnSignInRewards and its unlock level text.
		Assert.Equal("Frostwolf|Lv.1|Unlocks at Lv.6|20001|20|3000|100000011", Panel());
		ui.PurchaseWithDiamonds();
		Tick(2);
		// With no diamonds the diamond purchase does not go through.
		Assert.False(ItemsDataBase.Instance.GetGunByID("zhuqiang11").IsPurchased);
		GameManager.PlusOrMinusPlayerDiamond(20);
		ui.PurchaseWithCoins();
		// Once 20 diamonds are there, the coin button buys it; tagLock stays on and the sign-in
		// button goes off.
		Assert.Equal("Frostwolf|Lv.1|Unlocks at Lv.6|20001|20|3000|011001010", Panel());
	}

	[Fact]
	public void AlliesEquipAndUnequipAndItemsAddToTheStock()
	{
		PlayMakerFSM fsm = Open();
		GameManager.PlusOrMinusPlayerCash(19000);
		GameManager.PlayerExp = 100;
		fsm.SendEvent("Ally");
		ui.PurchaseWithCoins();
		Assert.Equal("Mike|Lv.1||5000|50|480|010011000", Panel());
		Assert.Equal("Squad damage +10%. Own damage +5%. ", ui.lblAllySkill.text);
		Assert.True(ui.detailsAlly.activeSelf && !ui.detailsWeapon.activeSelf);
		ui.Equip(false);
		// Equip(false) on an ally sets its equip index to 0.
		Assert.Equal(0, ItemsDataBase.Instance.GetAlly("1").IdxEquiped);
		fsm.SendEvent("Item");
		ui.PurchaseWithCoins();
		Assert.Equal(new[] { "C4", "x1", "14000" }, new[] { ui.lblName.text, ui.lblItemOwn.text, GameManager.PlayerCash.ToString() });
	}
}

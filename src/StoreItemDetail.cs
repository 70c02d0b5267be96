using System;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// The store detail screen for one kind of item (a gun type, allies or items), run by a state of
/// the "FSM" FSM on the UIModelState object. UIModelState forwards its buttons here: browse,
/// buy with coins or diamonds, upgrade and equip. The action never finishes, so it stays the
/// state's active action while the screen shows.
/// </summary>
[ActionCategory("UI/ModelState")]
public class StoreItemDetail : FsmStateAction, IModelState
{
	/// <summary>
	/// The kind of item this state shows.
	/// </summary>
	public ItemTypes itemType;

	/// <summary>
	/// The item shown: read on entry (None or unknown: the equipped one, else the first) and
	/// written on every change.
	/// </summary>
	[UIHint(UIHint.Variable)]
	public FsmString itemID;

	private UIModelState ui;
	private BaseItemModel[] items = new BaseItemModel[0];
	private int index;

	private BaseItemModel Current
	{
		get { return index >= 0 && index < items.Length ? items[index] : null; }
	}

	public override void Reset()
	{
		itemType = ItemTypes.PrimaryWeapon;
		itemID = null;
	}

	public override void OnEnter()
	{
		ui = Owner.GetComponent<UIModelState>();
		BaseItemModel[] found;
		items = ItemsDataBase.Instance.items.TryGetValue(itemType, out found) ? found : new BaseItemModel[0];

		index = -1;
		string id = itemID != null && !itemID.IsNone ? itemID.Value : null;
		if (!string.IsNullOrEmpty(id))
			index = Array.FindIndex(items, i => i != null && i.ID == id);
		if (index < 0)
			index = Array.FindIndex(items, i => IsEquiped(i));
		if (index < 0)
			index = 0;
		Refresh();
	}

	public void Next()
	{
		if (index < items.Length - 1)
		{
			index++;
			Refresh();
		}
	}

	public void Previous()
	{
		if (index > 0)
		{
			index--;
			Refresh();
		}
	}

	/// <summary>
	/// Buys the item for its cash price. Below the unlock level, or short of cash, a popup offers
	/// the diamond price instead (OK buys with diamonds).
	/// </summary>
	public void PurchaseWithCoins()
	{
		BaseItemModel item = Current;
		if (item == null || IsOwned(item))
			return;
		bool enoughDiamonds = GameManager.PlayerDiamond >= item.DiscountDiamondPrice;
		if (IsLocked(item))
		{
			OfferDiamonds(enoughDiamonds ? UIPopup.Type.NotEnoughLevelEnoughDiamonds : UIPopup.Type.NotEnoughLevelNotEnoughDiamonds,
				() => BuyWithDiamonds(item));
			return;
		}
		int price = item.CashPrice;
		if (GameManager.PlayerCash < price)
		{
			OfferDiamonds(enoughDiamonds ? UIPopup.Type.NotEnoughCoinsEnoughDiamonds : UIPopup.Type.NotEnoughCoinsNotEnoughDiamonds,
				() => BuyWithDiamonds(item));
			return;
		}
		GameManager.PlusOrMinusPlayerCash(-price);
		UIToast.ShowUseCoins(price);
		Grant(item);
	}

	/// <summary>
	/// Buys the item for its (discounted) diamond price, at any level; GameManager shows the
	/// shortage popup.
	/// </summary>
	public void PurchaseWithDiamonds()
	{
		BuyWithDiamonds(Current);
	}

	/// <summary>
	/// Raises an owned gun or ally one level for its upgrade price in cash, up to its max level.
	/// Short of cash, a popup offers the price in diamonds.
	/// </summary>
	public void Upgrade()
	{
		BaseItemModel item = Current;
		if (!IsOwned(item) || Level(item) >= MaxLevel(item))
			return;
		int price = UpgradePrice(item);
		if (GameManager.PlayerCash < price)
		{
			int diamonds = GameManager.ConvertCashToDiamond(price);
			OfferDiamonds(GameManager.PlayerDiamond >= diamonds ? UIPopup.Type.NotEnoughCoinsEnoughDiamonds : UIPopup.Type.NotEnoughCoinsNotEnoughDiamonds,
				() => GameManager.PurchaseWithDiamond(diamonds, result => {
					if (result == true)
					{
						UIToast.ShowUseDiamonds(diamonds);
						LevelUp(item);
					}
				}));
			return;
		}
		GameManager.PlusOrMinusPlayerCash(-price);
		UIToast.ShowUseCoins(price);
		LevelUp(item);
	}

	/// <summary>
	/// Equips an owned gun in its slot, or equips or unequips an owned ally. A gun is never
	/// unequipped here: equipping another replaces it.
	/// </summary>
	public void Equip(bool isEquiped)
	{
		BaseItemModel item = Current;
		if (!IsOwned(item))
			return;
		if (item is GunModel && !isEquiped)
			return;
		ItemsDataBase.Instance.Equip(item, isEquiped);
		Refresh();
	}

	private void BuyWithDiamonds(BaseItemModel item)
	{
		if (item == null || IsOwned(item))
			return;
		int price = item.DiscountDiamondPrice;
		GameManager.PurchaseWithDiamond(price, result => {
			if (result == true)
			{
				UIToast.ShowUseDiamonds(price);
				Grant(item);
			}
		});
	}

	/// <summary>
	/// Shows one of the shortage popups (message key "msg-{type}"); OK runs buy.
	/// </summary>
	private void OfferDiamonds(UIPopup.Type type, Action buy)
	{
		UIPopup.ShowCustomized(type, string.Format("msg-{0}", type), result => {
			if (result == UIPopupResult.OK)
				buy();
		});
	}

	/// <summary>
	/// A bought gun or ally is marked purchased and the player is asked to equip it now; an item
	/// adds one to the stock.
	/// </summary>
	private void Grant(BaseItemModel item)
	{
		GunModel gun = item as GunModel;
		AllyModel ally = item as AllyModel;
		ItemModel stock = item as ItemModel;
		if (stock != null)
			stock.ItemsStock += 1;
		else
		{
			if (gun != null)
				gun.IsPurchased = true;
			if (ally != null)
				ally.IsPurchased = true;
			UIPopup.ShowCustomized(UIPopup.Type.EquipNow, "msg-EquipNow", result => {
				if (result == UIPopupResult.OK)
				{
					ItemsDataBase.Instance.Equip(item, true);
					Refresh();
				}
			});
		}
		Refresh();
	}

	private void LevelUp(BaseItemModel item)
	{
		GunModel gun = item as GunModel;
		AllyModel ally = item as AllyModel;
		if (gun != null && gun.CurrentLevel < gun.MaxLevel)
			gun.CurrentLevel += 1;
		if (ally != null && ally.CurrentLevel < ally.MaxLevel)
			ally.CurrentLevel += 1;
		Refresh();
	}

	/// <summary>
	/// Fills the panel for the item shown. Widgets left unassigned are skipped.
	/// </summary>
	private void Refresh()
	{
		BaseItemModel item = Current;
		if (ui == null || item == null)
			return;
		if (itemID != null && !itemID.IsNone)
			itemID.Value = item.ID;

		GunModel gun = item as GunModel;
		AllyModel ally = item as AllyModel;
		ItemModel stock = item as ItemModel;
		bool owned = IsOwned(item);
		bool equiped = IsEquiped(item);
		bool locked = IsLocked(item);
		bool maxed = Level(item) >= MaxLevel(item);

		if (ui.arrowLeft)
			ui.arrowLeft.gameObject.SetActive(index > 0);
		if (ui.arrowRight)
			ui.arrowRight.gameObject.SetActive(index < items.Length - 1);

		SetText(ui.lblName, item.LocalizedName);
		SetText(ui.lblLevel, stock == null ? Localization.Format("lb-Lv", Level(item)) : string.Empty);
		SetText(ui.lblUnlockLevel, locked ? Localization.Format("lb-UnlockLevel", item.UnlockLevel) : string.Empty);
		Show(ui.markEuipped, equiped);
		Show(ui.tagLock, locked);

		Show(ui.detailsWeapon, gun != null);
		Show(ui.detailsAlly, ally != null);
		Show(ui.detailsItem, stock != null);
		if (gun != null)
			ShowWeapon(gun);
		if (ally != null)
			ShowAlly(ally);
		if (stock != null)
		{
			SetText(ui.lblItemOwn, "x" + stock.ItemsStock);
			SetText(ui.lblItemDesc, stock.Description);
		}

		// A sign-in reward gun is got by signing in, not bought.
		bool signIn = gun != null && gun.IsSignInRewards && !owned;
		Show(ui.btnSignInRewards, signIn);
		Show(ui.buttons, !signIn);

		Show(ui.beforeBuy, !owned);
		if (ui.wgtVirtualCurrency)
			ui.wgtVirtualCurrency.gameObject.SetActive(true);
		if (ui.wgtRealCurrency)
			ui.wgtRealCurrency.gameObject.SetActive(false);
		SetText(ui.lblCashPrice, item.CashPrice.ToString());
		SetText(ui.lblDiamondPrice, item.DiscountDiamondPrice.ToString());

		Show(ui.afterBuy, owned);
		SetText(ui.lblUpgradePrice, maxed ? string.Empty : UpgradePrice(item).ToString());
		Show(ui.btnUpgrade, owned && !maxed);
		Show(ui.goUpgraded, owned && maxed);
		Show(ui.btnEuip, owned && !equiped);
		Show(ui.btnDiseuip, owned && equiped && ally != null);
		Show(ui.equiped, owned && equiped && ally == null);
	}

	/// <summary>
	/// Gun bars against the range of its weapon type, as the special sale shows them (at max level
	/// the next values are 0, which the bars show as the current ones).
	/// </summary>
	private void ShowWeapon(GunModel gun)
	{
		float dpsMin = 0; float dpsMax = 0;
		float maxAmmoMin = 0; float maxAmmoMax = 0;
		float rangeMin = 0; float rangeMax = 0;
		float durationMin = 0; float durationMax = 0;
		GameManager.MaxMinValueOfWeapon(gun.Type, ref dpsMin, ref dpsMax, ref maxAmmoMin, ref maxAmmoMax,
			ref rangeMin, ref rangeMax, ref durationMin, ref durationMax);

		SetBar(ui.gunDPS, gun.DPS, gun.NextLevelDPS, gun.MaxLevelDPS, dpsMin, dpsMax);
		SetBar(ui.gunMaxAmmo, gun.CurrentMaxAmmo, gun.NextLevelMaxAmmo, gun.MaxLevelMaxAmmo, maxAmmoMin, maxAmmoMax);
		SetBar(ui.gunRange, gun.Range, gun.Range, gun.Range, rangeMin, rangeMax);
		// A shorter reload is better: max and min go in swapped, as in the special sale.
		SetBar(ui.gunReloadDuration, gun.CurrentReloadDuration, gun.NextLevelReloadDuration, gun.MaxLevelReloadDuration, durationMax, durationMin * 1.1f, 1);
	}

	/// <summary>
	/// Ally bars against the range over all allies (level 0 to max level), skill and description.
	/// </summary>
	private void ShowAlly(AllyModel ally)
	{
		SetAllyBar(ui.allyDPS, ally, AllyModel.Attributes.DPS);
		SetAllyBar(ui.allyHP, ally, AllyModel.Attributes.HP);
		SetText(ui.lblAllySkill, ally.Skills != null ? ally.Skills.Description : string.Empty);
		SetText(ui.lblAllyDesc, ally.Description);
	}

	private void SetAllyBar(FPSGunSlider slider, AllyModel ally, AllyModel.Attributes attr)
	{
		if (!slider)
			return;
		float min = float.MaxValue;
		float max = float.MinValue;
		foreach (AllyModel a in items)
		{
			min = Mathf.Min(min, a.MinLevelParam(attr));
			max = Mathf.Max(max, a.MaxLevelParam(attr));
		}
		float current = ally.CurrentParam(attr);
		SetBar(slider, current, ally.NextLevelParam(attr), ally.MaxLevelParam(attr), min, max);
	}

	private static void SetBar(FPSGunSlider slider, float current, float next, float max, float min, float maxRange, int decimals = 0)
	{
		if (slider)
			GameManager.SetLengthChangeSliderValues(slider, current, next, max, min, maxRange, decimals);
	}

	private static bool IsOwned(BaseItemModel item)
	{
		GunModel gun = item as GunModel;
		if (gun != null)
			return gun.IsPurchased;
		AllyModel ally = item as AllyModel;
		if (ally != null)
			return ally.IsPurchased;
		// Items are used up, so they can always be bought again.
		return false;
	}

	private static bool IsEquiped(BaseItemModel item)
	{
		GunModel gun = item as GunModel;
		if (gun != null)
			return gun.IsEquiped;
		AllyModel ally = item as AllyModel;
		return ally != null && ally.IdxEquiped > 0;
	}

	private static bool IsLocked(BaseItemModel item)
	{
		return GameManager.PlayerLevel < item.UnlockLevel;
	}

	private static int Level(BaseItemModel item)
	{
		GunModel gun = item as GunModel;
		if (gun != null)
			return gun.CurrentLevel;
		AllyModel ally = item as AllyModel;
		return ally != null ? ally.CurrentLevel : 0;
	}

	private static int MaxLevel(BaseItemModel item)
	{
		GunModel gun = item as GunModel;
		if (gun != null)
			return gun.MaxLevel;
		AllyModel ally = item as AllyModel;
		return ally != null ? ally.MaxLevel : 0;
	}

	private static int UpgradePrice(BaseItemModel item)
	{
		GunModel gun = item as GunModel;
		if (gun != null)
			return gun.CurrentUpgradePrice;
		AllyModel ally = item as AllyModel;
		return ally != null ? ally.CurrentUpgradePrice : 0;
	}

	private static void Show(GameObject go, bool show)
	{
		if (go)
			go.SetActive(show);
	}

	private static void SetText(UILabel label, string text)
	{
		if (label)
			label.text = text;
	}
}

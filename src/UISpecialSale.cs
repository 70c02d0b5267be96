/*
 * After the base gun draw, sets a title keyed by the gun's CName and fills four stat sliders
 * against the minimum and maximum that GameManager reports for that weapon type.
 */
using UnityEngine;
using SaleManager = GameManagerExtension.SaleManager;

/// <summary>
/// 特惠出售
/// </summary>
public class UISpecialSale : AbstractUISaleGunAndAlly {
	public FPSGunSlider gunDPS;
	public FPSGunSlider gunMaxAmmo;
	public FPSGunSlider gunReloadDuration;
	public FPSGunSlider gunRange;

	public override bool DrawGun(string id) {
		if(base.DrawGun(id)) {
			saleTitle.text = Localization.Get(string.Format("title-SpecialSale-{0}", gun.CName));
			refreshWeaponDetails();
			return true;
		}
		else return false;
	}

	private void refreshWeaponDetails() {
		float dpsMin = 0; float dpsMax = 0;
		float maxAmmoMin = 0; float maxAmmoMax = 0;
		float rangeMin = 0; float rangeMax = 0;
		float durationMin = 0; float durationMax = 0;
		GameManager.MaxMinValueOfWeapon(gun.Type, ref dpsMin, ref dpsMax, ref maxAmmoMin, ref maxAmmoMax,
			ref rangeMin, ref rangeMax, ref durationMin, ref durationMax);

		GameManager.SetLengthChangeSliderValues(gunDPS, gun.DPS, gun.NextLevelDPS, gun.MaxLevelDPS, dpsMin, dpsMax);
		GameManager.SetLengthChangeSliderValues(gunMaxAmmo, gun.CurrentMaxAmmo, gun.NextLevelMaxAmmo, gun.MaxLevelMaxAmmo, maxAmmoMin, maxAmmoMax);
		// Range is passed three times, so the current, next and max level lengths match.
		GameManager.SetLengthChangeSliderValues(gunRange, gun.Range, gun.Range, gun.Range, rangeMin, rangeMax);
		// Reload bounds are passed in reverse order, durationMax and then durationMin times 1.1,
		// plus an extra argument 1. For a type range of 1.0 to 3.0 the slider gets 3.0 and 1.1.
		GameManager.SetLengthChangeSliderValues(gunReloadDuration, gun.CurrentReloadDuration, gun.NextLevelReloadDuration, gun.MaxLevelReloadDuration, durationMax, durationMin * 1.1f, 1);
	}
}

/*
 * Item identifier whose unit bank capacity follows the gun's current max ammo scaled by the allies
 * ammo buff. The capacity is recalculated when a weapon setting arrives, after each level load,
 * and whenever AlliesController raises its effect-change event. The handler is unsubscribed when
 * the identifier is destroyed.
 */
using UnityEngine;
using RPGCore;

namespace com.lanbenex.ufps
{
	public class FPSItemIdentifier : vp_ItemIdentifier,IFPSWeaponSetting
	{
		#region override

        private void Awake()
        {
        }

		/// <summary>
		/// Subscribes once, whatever the number of level loads, and applies the current buff
		/// immediately.
		/// </summary>
		public void OnLevelWasLoaded (int level) {
            AlliesController.OnAlliesEffectChange -= OnAlliesEffectChange;
            AlliesController.OnAlliesEffectChange += OnAlliesEffectChange;
            OnAlliesEffectChange();
            
		}

		private void OnDestroy()
		{
            AlliesController.OnAlliesEffectChange -= OnAlliesEffectChange;
		}
        
        private void OnAlliesEffectChange() {
            if (WeaponSetting != null) {
                var unitbank = Type as vp_UnitBankType;
                if (unitbank != null) {
                    // The cast truncates: 30 max ammo with a 1.5 buff gives 45, while with a 1.25
                    // buff 37.5 becomes 37. Nothing changes before a setting arrives or when the
                    // item type is not a unit bank type.
                    unitbank.Capacity = (int)(WeaponSetting.Gun.CurrentMaxAmmo * AlliesController.Instance.AmmoBuff);
                }
            }

		}

		#endregion



        #region implemented members of IFPSWeaponSetting

		private FPSWeaponSetting WeaponSetting{ get; set;}

		public void SetWeaponSetting (FPSWeaponSetting setting)
		{
			WeaponSetting = setting;
			OnAlliesEffectChange();
		}

		#endregion
    }
}

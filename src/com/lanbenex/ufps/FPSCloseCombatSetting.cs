/*
 * Weapon setting for a melee gun. Awake creates a new gun model, fills in fixed stats, and
 * prepares the projectile setting with the close-combat damage type. It then passes itself to
 * every IFPSWeaponSetting component found on this object and its children, in reverse order of
 * discovery.
 */
using UnityEngine;
using com.lanbenex.fps.AI.Projectiles;

namespace com.lanbenex.ufps
{
	public class FPSCloseCombatSetting : FPSWeaponSetting
	{

		#region implemented abstract members of FPSWeaponSetting

		protected override void Awake ()
		{
			Gun=new GunModel();
			SetGunProperties(this.Gun);
            SetProjectileInitSetting();
            projectileInitSetting.WeaponType = E_DamageType.CloseCombat;
			IFPSWeaponSetting[] settings = GameObjectUtils.GetComponentsInChildrenWithInterface<IFPSWeaponSetting>(gameObject,true);
			for (int i = settings.Length -1; i >= 0; i--) {
				settings[i].SetWeaponSetting(this);
			}
		}
		protected virtual void SetGunProperties(GunModel gun)
		{
			gun.ID="Melee";
            gun.ProjectileBulletName = "ProjectileBullet";

            gun.Damage=99999;
            gun.Range=5;
            gun.EffectiveRange=5;
            gun.MaxAmmo = 2;
            gun.BulletSpeed = 30;
            gun.FrequencyPerMin=120;
            gun.Impuls=8000;
		}
		#endregion

	}
}

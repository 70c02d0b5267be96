/*
 * Weapon setting with fixed stats for the "Gatline" gun. Awake creates the gun model, fills in its
 * stats, and prepares the projectile setting. It then passes itself to every IFPSWeaponSetting
 * component found on this object and its children, in reverse order of discovery.
 */
using UnityEngine;
using com.lanbenex.fps.AI.Projectiles;
namespace com.lanbenex.ufps
{
	public class FPSGatlineSetting : FPSWeaponSetting
	{

		#region implemented abstract members of FPSWeaponSetting

		protected override void Awake ()
		{
			Gun=new GunModel();
			SetGunProperties(this.Gun);
			SetProjectileInitSetting();
			IFPSWeaponSetting[] settings = GameObjectUtils.GetComponentsInChildrenWithInterface<IFPSWeaponSetting>(gameObject,true);
			for (int i = settings.Length -1; i >= 0; i--) {
				settings[i].SetWeaponSetting(this);
			}
		}

		protected virtual void SetGunProperties(GunModel gun)
		{
			gun.Damage=1000;
			gun.Range=2000;
			gun.BulletSpeed=300;
			gun.ID="Gatline";
			gun.CriticalRating=0.3f;
			gun.FrequencyPerMin=1000;
			gun.MaxAmmo = 1000;

			gun.ProjectileBulletName="ProjectileBulletTrailMulti";
			gun.EffectiveRange=800;
			gun.Spread=0.8f;
		}

		#endregion

	}
}

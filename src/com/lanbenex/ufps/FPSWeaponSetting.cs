using UnityEngine;
using com.lanbenex.fps.AI.Projectiles;

namespace com.lanbenex.ufps
{
	/// <summary>
	/// The setting of one player weapon: the gun it fires as and the settings its projectiles get.
	/// Subclasses pick the gun in Awake, call <see cref="SetProjectileInitSetting"/> and hand
	/// themselves to the weapon's <see cref="IFPSWeaponSetting"/> parts.
	/// </summary>
	public abstract class FPSWeaponSetting : MonoBehaviour
	{
		protected ProjectileInitSettings projectileInitSetting;

		public GunModel Gun { get; set; }

		/// <summary>
		/// The settings each projectile of this weapon is fired with (see Projectile.Init).
		/// </summary>
		public ProjectileInitSettings ProjectileInitSetting
		{
			get { return projectileInitSetting; }
		}

		protected abstract void Awake();

		/// <summary>
		/// Fills the projectile settings from <see cref="Gun"/>: the shooter (the agent above this
		/// weapon), the gun's damage at its level, critical rating, impulse, bullet name
		/// and id. The damage type is Explosion for rocket launchers and guns with area
		/// damage, else Bullet.
		/// </summary>
		protected void SetProjectileInitSetting()
		{
			if (projectileInitSetting == null)
			{
				projectileInitSetting = new ProjectileInitSettings();
			}
			ProjectileInitSettings s = projectileInitSetting;
			s.Agent = GetComponentInParent<Agent>();
			if (Gun == null)
			{
				return;
			}
			s.Damage = Gun.CurrentDamage;
			s.CriticalRating = Gun.CriticalRating;
			s.Impulse = Gun.Impuls;
			s.BulletName = Gun.ProjectileBulletName;
			s.WeaponID = Gun.ID;
			s.WeaponType = (Gun.Type == ItemTypes.RPG || Gun.AOE > 0f) ? E_DamageType.Explosion : E_DamageType.Bullet;
		}
	}
}

namespace com.lanbenex.fps.AI.Projectiles
{
	/// <summary>
	/// What a weapon gives each projectile it fires: who shot and how hard it hits.
	/// Filled by <see cref="com.lanbenex.ufps.FPSWeaponSetting"/> from its gun.
	/// </summary>
	public class ProjectileInitSettings
	{
		/// <summary>
		/// The shooter; hits on its friends are ignored.
		/// </summary>
		public Agent Agent;
		public float Damage;
		/// <summary>
		/// Chance of a critical (double damage) hit, 0 to 1.
		/// </summary>
		public float CriticalRating;
		/// <summary>
		/// Push given to what is hit, along the flight direction.
		/// </summary>
		public float Impulse;
		/// <summary>
		/// The projectile prefab the weapon fires.
		/// </summary>
		public string BulletName;
		public string WeaponID;
		public E_DamageType WeaponType;
	}
}

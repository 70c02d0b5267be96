using UnityEngine;

namespace com.lanbenex.fps.AI.Projectiles
{
	/// <summary>
	/// Whatever owns hit zones (an enemy, the player, a prop) and turns hits on them into damage.
	/// The zones find their owner on themselves or above them in the hierarchy.
	/// </summary>
	public interface IHitZoneOwner
	{
		/// <summary>
		/// False when hits from this attacker are to be ignored (for example a friend's).
		/// </summary>
		bool IsValidHit(Agent attacker);

		void OnHitZoneMeleeDamage(HitZone zone, DamageData data);

		void OnHitZoneProjectileHit(HitZone zone, Projectile proj, HitInfo hit);

		void OnHitZoneRangeDamage(HitZone zone, Agent attacker, float damage, Vector3 impulse, string wpnID, E_DamageType wpnType);
	}
}

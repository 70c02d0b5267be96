/*
 * Routes hits reported through hit zones into the first-person player's damage handler. Each
 * interface entry point first checks that the player still has health, then calls a public virtual
 * handler, which filters out friendly attackers where it checks and forwards to TakeDamage. Here
 * TakeDamage only subtracts the amount from the damage handler. Awake caches that handler and
 * publishes the instance through the static Player property.
 */
using com.lanbenex.fps.AI.Projectiles;
using UnityEngine;

/*
 *	The player specific implementation of the common Agent behaviour.
 */
public class AgentPlayer : Agent, IHitZoneOwner
{
	protected vp_FPPlayerDamageHandler damageHandler;

	//
	// IHitZoneOwner Implementation
	//
	bool IHitZoneOwner.IsValidHit(Agent attacker)
	{
		// A hit counts only when Agent.IsFriend says the attacker is not a friend.
		return !IsFriend(attacker);
	}

	void IHitZoneOwner.OnHitZoneMeleeDamage(HitZone zone, DamageData data)
	{
		if (IsAlive)
		{
			OnMeleeHit(zone, data, E_BodyPart.Body);
		}
	}

	void IHitZoneOwner.OnHitZoneProjectileHit(HitZone zone, Projectile proj, HitInfo info)
	{
		if (IsAlive)
		{
			E_BodyPart bodyPart = GetBodyPart(zone);
			OnProjectileHit(proj, zone, bodyPart);
		}
	}

	void IHitZoneOwner.OnHitZoneRangeDamage(HitZone zone, Agent attacker, float damage, Vector3 impulse, string wpnID, E_DamageType wpnType)
	{
		// Range damage is applied only when the zone's name marks it as the head. Hits on every
		// other zone are dropped here.
		if (IsAlive && GetBodyPart(zone) == E_BodyPart.Head)
		{
			OnReceiveRangeDamage(attacker, damage, impulse, wpnID, wpnType);
		}
	}

	public static AgentPlayer Player { get; private set; }

	/// <summary>
	/// The player also counts as dead when no damage handler was found, so every entry point
	/// ignores hits instead of reaching a missing component.
	/// </summary>
	protected bool IsAlive => damageHandler != null && damageHandler.CurrentHealth > 0;

	protected override void Awake()
	{
		base.Awake();
		damageHandler = GetComponent<vp_FPPlayerDamageHandler>();
		// Whichever instance runs Awake last becomes the static Player.
		Player = this;
	}

	public virtual void OnMeleeHit(HitZone zone, DamageData Data, E_BodyPart bodyPart = E_BodyPart.Body, bool bodyPartDestroyed = false)
	{
		if (IsAlive && !IsFriend(Data.Attacker))
		{
			TakeDamage(Data.Attacker, Data.Damage, null, Data.Impulse, Data.WeaponID, Data.WeaponType, bodyPart, bodyPartDestroyed);
		}
	}

	public virtual void OnProjectileHit(
		Projectile projectile,
		HitZone hitZone = null,
		E_BodyPart bodyPart = E_BodyPart.Body,
		bool bodyPartDestroyed = false)
	{
		if (IsAlive)
		{
			if (IsFriend(projectile.Agent))
			{
				// A friendly projectile is marked ignored only when this player fired it. Another
				// friend's projectile leaves both flags untouched.
				projectile.hitIgnored = this == projectile.Agent;
			}
			else
			{
				float hitDamage = projectile.Damage;

				// Any projectile whose bullet name is not exactly "Melee" is scaled by the zone
				// modifier. For example, 20 damage on a zone with modifier 1.5 yields 30.
				bool isBullet = !"Melee".Equals(projectile.ProjectileBulletName);
				if (isBullet)
				{
					hitDamage *= hitZone.DamageModifier;
				}

				TakeDamage(projectile.Agent, hitDamage, projectile.Transform, projectile.Transform.forward * projectile.Impuls, projectile.WeaponID, projectile.WeaponType, bodyPart, bodyPartDestroyed);
				projectile.hitProcessed = true;
			}
		}
	}

	public virtual void OnReceiveRangeDamage(Agent attacker, float damage, Vector3 impuls, string weaponID, E_DamageType damageType)
	{
		if (IsAlive)
		{
			TakeDamage(attacker, damage, null, impuls, weaponID, damageType);
		}
	}

	/// <summary>
	/// This base version uses only the amount and ignores every other argument.
	/// </summary>
	protected virtual void TakeDamage(Agent inAttacker, float inDamage, Transform inHitTransform, Vector3 inImpulse, string inWeaponID, E_DamageType damageType, E_BodyPart bodyPart = E_BodyPart.Body, bool bodyPartDestroyed = false)
	{
		damageHandler.Damage(inDamage);
	}

	E_BodyPart GetBodyPart(HitZone zone)
	{
		// The match ignores case, so zones named "Bip01_Head" or "headCollider" map to Head. Every
		// other name maps to Body.
		bool isHead = zone.name.ToUpper().Contains("HEAD");
		
		return isHead ? E_BodyPart.Head : E_BodyPart.Body;
	}

	public virtual void ShowDamageMessage(object damage, Color color, int size) { }
}

/*
 * Lets a scene object take damage from hit zones, subtract it from its ObjectDamageHandler and
 * show a floating number on the HUD. The interface entry points check health first, then call
 * virtual handlers. Projectile damage is scaled by the zone modifier and may be doubled by a
 * critical roll. Every path ends in TakeDamage, which applies the damage and then calls
 * ShowDamageMessage. Subclasses override either of these two to change what is applied or
 * displayed.
 */
using com.lanbenex.fps.AI.Projectiles;
using UnityEngine;

public class DamageableComponent : MonoBehaviour, IHitZoneOwner
{
	protected ObjectDamageHandler damageHandler;

	//
	// IHitZoneOwner Implementation
	//
	bool IHitZoneOwner.IsValidHit(Agent attacker)
	{
		// Every attacker is accepted here, friend or not.
		return true;
	}
	void IHitZoneOwner.OnHitZoneMeleeDamage(HitZone zone, DamageData data)
	{
		if (IsAlive)
		{
			OnMeleeHit(zone, data);
		}
	}

	void IHitZoneOwner.OnHitZoneProjectileHit(HitZone zone, Projectile proj, HitInfo hit)
	{
		if (IsAlive)
		{
			E_BodyPart bodyPart = GetBodyPart(zone);
			OnProjectileHit(proj, zone, hit, bodyPart);
		}
	}

	void IHitZoneOwner.OnHitZoneRangeDamage(HitZone zone, Agent attacker, float damage, Vector3 impulse, string wpnID, E_DamageType wpnType)
	{
		// Range damage counts on body zones; GetBodyPart always returns Body.
		if (IsAlive && GetBodyPart(zone) == E_BodyPart.Body)
		{
			OnReceiveRangeDamage(attacker, damage, impulse, wpnID, wpnType);
		}
	}

	protected bool IsAlive => damageHandler != null && damageHandler.CurrentHealth > 0;

	protected virtual void Awake()
	{
		damageHandler = GetComponent<ObjectDamageHandler>();
	}

	public virtual void OnMeleeHit(HitZone zone, DamageData Data, E_BodyPart bodyPart = E_BodyPart.Body, bool bodyPartDestroyed = false)
	{
		if (IsAlive)
		{
			float hitDamage = Data.Damage;

			// The component's own transform is passed and no HitInfo is given, so the message
			// appears at the object's origin.
			TakeDamage(Data.Attacker, hitDamage, transform, Data.Impulse, Data.WeaponID, Data.WeaponType, bodyPart, bodyPartDestroyed, false, null);
		}
	}

	public virtual void OnProjectileHit(
		Projectile projectile,
		HitZone hitZone = null,
		HitInfo hit = null,
		E_BodyPart bodyPart = E_BodyPart.Body,
		bool bodyPartDestroyed = false)
	{
		if (IsAlive)
		{
			float hitDamage = projectile.Damage;

			bool isBullet = !"Melee".Equals(projectile.ProjectileBulletName);
			if (isBullet)
			{
				hitDamage *= hitZone.DamageModifier;
			}

			// A uniform roll in [0,1] at or below CriticalRating counts as critical. A rating of
			// 0.25 doubles roughly one hit in four, and a rating of 1 or more always doubles. For
			// example, 10 damage times modifier 2 gives 20, or 40 when critical.
			bool critical = Random.Range(0.0f, 1.0f) <= projectile.Settings.CriticalRating;
			if (critical)
			{
				hitDamage *= 2;
			}
			TakeDamage(projectile.Agent, hitDamage, projectile.transform, projectile.Transform.forward * projectile.Impuls, projectile.WeaponID, projectile.WeaponType, bodyPart, bodyPartDestroyed, critical, hit);
			projectile.hitProcessed = true;
		}
	}

	public virtual void OnReceiveRangeDamage(Agent attacker, float damage, Vector3 impuls, string weaponID, E_DamageType damageType)
	{
		if (IsAlive)
		{
			// Range damage is never critical and carries no hit point, so its message shows at
			// this transform.
			TakeDamage(attacker, damage, transform, impuls, weaponID, damageType);
		}
	}

	protected virtual void TakeDamage(Agent inAttacker, float inDamage, Transform inHitTransform, Vector3 inImpulse, string inWeaponID, E_DamageType damageType, E_BodyPart bodyPart = E_BodyPart.Body, bool bodyPartDestroyed = false, bool critical = false, HitInfo hit = null)
	{
		damageHandler.Damage(inDamage);
		// A critical hit is drawn red at alpha 0.8 and size 40. A normal hit is drawn yellow at
		// alpha 0.6 and size 20.
		Color color = critical ? Color.red : Color.yellow;
        color.a = critical ? 0.8f : 0.6f;
		// The message goes to the exact hit point when HitInfo is supplied and otherwise to the
		// given transform's position.
		ShowDamageMessage(inDamage, hit != null ? hit.point : inHitTransform.position, color, critical ? 40 : 20);
		
	}

	E_BodyPart GetBodyPart(HitZone zone)
	{
		return E_BodyPart.Body;
	}

	public virtual void ShowDamageMessage(object damage, Vector3 position, Color color, int size = 20){
		HUDManager.ShowMessageAt(damage, color, size, position);
	}

	void OnDisable()
	{
	}
}

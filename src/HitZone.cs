using UnityEngine;
using com.lanbenex.fps.AI.Projectiles;

/// <summary>
/// A collider part of an agent or object (head, body, shield, truck...). Hits on it go to the first
/// <see cref="IHitZoneOwner"/> on this object or above it, provided the owner accepts hits from the
/// attacker; the owner scales the damage by <see cref="DamageModifier"/>.
/// </summary>
public class HitZone : MonoBehaviour
{
	[SerializeField]
	protected float m_DamageModifier = 1f;

	/// <summary>
	/// Damage multiplier of this part, 1 by default (a weak spot may raise it).
	/// </summary>
	public float DamageModifier
	{
		get { return m_DamageModifier; }
		set { m_DamageModifier = value; }
	}

	/// <summary>
	/// A projectile struck this zone.
	/// </summary>
	public virtual void OnProjectileHit(Projectile proj, HitInfo hit)
	{
		IHitZoneOwner owner = GetComponentInParent<IHitZoneOwner>();
		if (owner != null && owner.IsValidHit(proj.Agent))
		{
			owner.OnHitZoneProjectileHit(this, proj, hit);
		}
	}

	/// <summary>
	/// A melee blow struck this zone.
	/// </summary>
	public virtual void OnMeleeHit(DamageData data)
	{
		IHitZoneOwner owner = GetComponentInParent<IHitZoneOwner>();
		if (owner != null && owner.IsValidHit(data.Attacker))
		{
			owner.OnHitZoneMeleeDamage(this, data);
		}
	}

	/// <summary>
	/// Area damage (an explosion) reached this zone.
	/// </summary>
	public virtual void OnRangeDamage(Agent attacker, float damage, Vector3 impulse, string wpnID, E_DamageType wpnType)
	{
		IHitZoneOwner owner = GetComponentInParent<IHitZoneOwner>();
		if (owner != null && owner.IsValidHit(attacker))
		{
			owner.OnHitZoneRangeDamage(this, attacker, damage, impulse, wpnID, wpnType);
		}
	}
}

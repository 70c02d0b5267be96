/*
 * Boss hit zone that can trigger a takedown. While TakeDownOnDamage is set, the next projectile
 * hit calls TakeDown on the nearest BossPartsStates above it and clears the flag, so each arming
 * triggers at most one takedown. The hit then goes through the normal HitZone handling.
 */
using UnityEngine;
using com.lanbenex.fps.AI.Projectiles;

public class BossHitZone : HitZone {

    private BossPartsStates _BossPartsStates;
    protected bool m_TakeDownOnDamage;

    public BossPartsStates BossPartsStates
    {
        get
        {
            if (_BossPartsStates == null)
            {
                // The lookup is cached after it succeeds. If nothing is found it stays null and is
                // searched again on each access.
                _BossPartsStates = gameObject.GetFirstComponentUpward<BossPartsStates>();
            }
            return _BossPartsStates;
        }
    }

    public bool TakeDownOnDamage
    {
        get { return m_TakeDownOnDamage; }
        set
        {
            if (m_TakeDownOnDamage != value)
            {
                m_TakeDownOnDamage = value;
            }
        }
    }

    public override void OnProjectileHit(Projectile proj, HitInfo hit)
    {
        if (TakeDownOnDamage)
        {
            BossPartsStates.TakeDown();
            TakeDownOnDamage = false;
        }
        base.OnProjectileHit(proj, hit);
    }
}

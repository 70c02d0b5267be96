/*
 * Enemy agent that turns hits reported by its HitZones into health loss on the attached
 * MonsterInfo. Melee, projectile and range hits arrive through the IHitZoneOwner methods, get a
 * body part from the zone's name and end in TakeDamage; melee and projectile hits from friendly
 * attackers are dropped first. TakeDamage applies the damage unless the enemy is a hostage, then
 * shows a floating damage number and counts head shots in a PlayMaker global.
 */
using UnityEngine;
using com.lanbenex.fps.AI.Projectiles;
using HutongGames.PlayMaker;

public class AgentEnemy : Agent, IHitZoneOwner
{
	/// <summary>
	/// Health and death state read in Awake from the same GameObject; TakeDamage delegates the
	/// actual health change to it.
	/// </summary>
	protected MonsterInfo monsterInfo;
    /// <summary>
    /// PlayMaker global head-shot counter, looked up on the first head hit and cached after that.
    /// </summary>
    protected FsmInt headShots;
    /// <summary>
    /// When true, TakeDamage skips every health change but still shows damage numbers and counts
    /// head shots.
    /// </summary>
    private bool isHostage = false;
    bool IHitZoneOwner.IsValidHit(Agent attacker)
    {
        return !this.IsFriend(attacker);
    }

    void IHitZoneOwner.OnHitZoneMeleeDamage(HitZone zone, DamageData data)
    {
        OnMeleeHit(zone, data);
    }

    void IHitZoneOwner.OnHitZoneProjectileHit(HitZone zone, Projectile proj, HitInfo hit)
    {
        E_BodyPart bodyPart = this.GetBodyPart(zone);
        this.OnProjectileHit(proj, zone, hit, bodyPart);
    }

    void IHitZoneOwner.OnHitZoneRangeDamage(HitZone zone, Agent attacker, float damage, Vector3 impulse, string wpnID, E_DamageType wpnType)
    {
        // Only zones mapped to Body pass range damage on, so range damage reaching a head, shield
        // or truck zone applies nothing.
        if (this.GetBodyPart(zone) == E_BodyPart.Body)
        {
            this.OnReceiveRangeDamage(attacker, damage, impulse, wpnID, wpnType);
        }
    }
	
	protected override void Awake () {
		base.Awake();
		monsterInfo = this.GetComponent<MonsterInfo>();
        
        // An enemy is a hostage when its GameObject name contains the configured hostage model
        // name; this is checked once, at Awake.
        if (name.Contains(GamingManager.Instance.SpecialModelName[GamingManager.SpecialNameType.Hostage]))
        {
            isHostage = true;
        }
	}
	
	public virtual void OnMeleeHit(HitZone zone, DamageData Data, E_BodyPart bodyPart = E_BodyPart.Body, bool bodyPartDestroyed = false)
    {
        // Friendly attackers cause no damage, no number and no head-shot count.
        if (IsFriend(Data.Attacker))
            return;

        TakeDamage(Data.Attacker, Data.Damage, this.Transform, Data.Impulse, Data.WeaponID, Data.WeaponType, bodyPart, bodyPartDestroyed);
	}

	public virtual void OnProjectileHit(Projectile projectile, HitZone hitZone = null, HitInfo hit = null, E_BodyPart bodyPart = E_BodyPart.Body, bool bodyPartDestroyed = false) 
	{
		if (IsFriend(projectile.Agent))
        {
            // For an allied projectile, hitIgnored is set only when the projectile struck its own
            // shooter, and hitProcessed stays unset.
            projectile.hitIgnored = this == projectile.Agent;
			return;
        }
		
		// Damage is base × zone modifier × combo modifier; for example 40 × 2 × 1.5 = 120, which a
		// critical doubles to 240.
		var inDamage = projectile.Damage * hitZone.DamageModifier * ComboManager.Instance.DamageModifier;
		
		// CriticalRating acts as a 0–1 chance, so a rating of 0.25 makes about a quarter of hits
		// critical.
		var critical = UnityEngine.Random.Range(0f, 1f) <= projectile.Settings.CriticalRating;
		if (critical) 
		{
			inDamage *= 2;
		}
		
		TakeDamage(projectile.Agent, inDamage, projectile.Transform, projectile.Transform.forward * projectile.Impuls, projectile.WeaponID, projectile.WeaponType, bodyPart, bodyPartDestroyed, critical, hit);

        projectile.hitProcessed = true;
	}

	public virtual void OnReceiveRangeDamage(Agent attacker, float damage, Vector3 impuls, string weaponID, E_DamageType damageType)
    {
        TakeDamage(attacker, damage, this.Transform, impuls, weaponID, damageType);
    }

	protected virtual void TakeDamage(Agent inAttacker, float inDamage, Transform inHitTransform, Vector3 inImpulse, string inWeaponID, E_DamageType damageType, E_BodyPart bodyPart = E_BodyPart.Body, bool bodyPartDestroyed = false, bool critical = false, HitInfo hit = null)
	{
        // For non-hostages the checks run in order: dead, shield, Zombie-level rule, and then the
        // truck model chooses the damage path.
        if (!isHostage)
        {
            if (monsterInfo.IsDead)
            {
                return;
            }
            if (bodyPart == E_BodyPart.Shield)
            {
                return;
            }
            // In Zombie levels only close-combat head hits reduce health; any other hit returns
            // before the damage number is shown.
            if (GameManager.CurrentPlayingGameMap.LevelMode == LevelMode.Zombie)
            {
                if (bodyPart != E_BodyPart.Head || damageType != E_DamageType.CloseCombat)
                {
                    return;
                }
            }
		    // Truck-model enemies pass the body part to TakeDamageWithCarrier, and all others call
		    // TakeDamage with a flag that is true for close combat.
		    if (GamingManager.Instance.SpecialModelName[GamingManager.SpecialNameType.Truck] == monsterInfo.MonsterProp.Model)
            {
                monsterInfo.TakeDamageWithCarrier(inDamage, bodyPart);
            }
            else
            {
                monsterInfo.TakeDamage(inDamage, damageType == E_DamageType.CloseCombat);
            }
        }
		
		// Critical hits show red at alpha 0.8 and size 40; normal hits show yellow at alpha 0.6
		// and size 20.
		Color color = !critical ? Color.yellow : Color.red;
        color.a = !critical ? 0.6f : 0.8f;
		
        // The number appears at the exact hit point when one is given, otherwise at the hit
        // transform (the projectile, or this enemy for melee and range hits).
        ShowDamageMessage(inDamage, hit != null ? hit.point : inHitTransform.position, color, !critical ? 20 : 40);
		
        if (bodyPart == E_BodyPart.Head)
        {
            if (headShots == null)
            {
                headShots = HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("GAMING/Statistics/HeadShots");
            }
            headShots.Value += 1;
        }
	}

    protected virtual E_BodyPart GetBodyPart(HitZone zone)
    {
        // Zone names are compared in upper case in this order, so a zone named "TruckHead" counts
        // as Truck, and anything unmatched is Body.
        if (zone.name.ToUpper().Contains("TRUCK"))
        {
            return E_BodyPart.Truck;
        }
        else if (zone.name.ToUpper().Contains("HEAD"))
        {
            return E_BodyPart.Head;
        }
        else if (zone.name.ToUpper().Contains(GamingManager.Instance.SpecialModelName[GamingManager.SpecialNameType.Shield].ToUpper()))
        {
            return E_BodyPart.Shield;
        }
        return E_BodyPart.Body;
    }

    /// <summary>
    /// Treats the enemy as an upright cylinder of radius 0.5: a point outside it horizontally is
    /// pulled onto the rim, and y is clamped between the enemy's y and 2.0. Example: enemy at the
    /// origin, point (3,1,4): XZ distance 5, k = 0.1, result (0.3,1,0.4).
    /// </summary>
    internal override Vector3 ClosestPointOnBounds(Vector3 Point)
    {
        var Vector = (Point - this.Transform.position);

        var Radius = 0.5f;
        var DistancepowerXZ = (Vector.x * Vector.x + Vector.z * Vector.z);

        if (DistancepowerXZ > (Radius * Radius))
        {
            var k = Radius / Mathf.Sqrt(DistancepowerXZ);

            Point.x = this.Position.x + Vector.x * k;
            Point.z = this.Position.z + Vector.z * k;
        }

        Point.y = Mathf.Clamp(Point.y, this.Position.y, 2.0f);

        return Point;
    }

    public virtual void ShowDamageMessage(object damage, Vector3 position, Color color, int size = 20)
    {
        HUDManager.ShowMessageAt(damage, color, size, position);
    }
}

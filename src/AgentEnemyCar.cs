/*
 * Vehicle enemy variant whose body parts ignore the shield name, and whose every hit goes to the
 * carrier damage path with no dead, hostage or Zombie-level checks, followed by a damage number
 * and head-shot counting as in the base class.
 */
using UnityEngine;
using com.lanbenex.fps.AI.Projectiles;
using HutongGames.PlayMaker;

public class AgentEnemyCar : AgentEnemy
{
    protected override E_BodyPart GetBodyPart(HitZone zone)
    {
        DEBUG.LogWarning("GetBodyPart Name = " + zone.name);
        if (zone.name.ToUpper().Contains("TRUCK"))
        {
            return E_BodyPart.Truck;
        }
        else if (zone.name.ToUpper().Contains("HEAD"))
        {
            return E_BodyPart.Head;
        }
        return E_BodyPart.Body;
    }

    protected override void TakeDamage(Agent inAttacker, float inDamage, Transform inHitTransform, Vector3 inImpulse, string inWeaponID, E_DamageType damageType, E_BodyPart bodyPart = E_BodyPart.Body, bool bodyPartDestroyed = false, bool critical = false, HitInfo hit = null)
    {
        monsterInfo.TakeDamageWithCarrier(inDamage, bodyPart);
        
        Color color = !critical ? Color.yellow : Color.red;
        // Critical numbers here are fully opaque and size 50, against alpha 0.8 and size 40 in the
        // base class.
        color.a = !critical ? 0.6f : 1f;
        
        ShowDamageMessage(inDamage, hit != null ? hit.point : inHitTransform.position, color, !critical ? 20 : 50);
        
        if (bodyPart == E_BodyPart.Head)
        {
            if (headShots == null)
            {
                headShots = HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("GAMING/Statistics/HeadShots");
            }
            headShots.Value += 1;
        }
    }
}

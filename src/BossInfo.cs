/*
 * Boss damage handling: when monster data is present, subtracts the damage from the main machine's
 * "CurrentHP" and sends GetHurt, leaving the response to the machine.
 */
using com.lanbenex.fps.AI;
using UnityEngine;
using HutongGames.PlayMaker;

public class BossInfo : MonsterInfo
{
    public override void TakeDamage(float damage, bool otk = false)
    {
        if (monsterProp != null)
        {
            FsmFloat currentHP = FSMMainCompo.Fsm.Variables.FindFsmFloat("CurrentHP");                
            currentHP.Value = currentHP.Value - damage;
            FSMMainCompo.SendEvent("GetHurt");
        }
    }
}

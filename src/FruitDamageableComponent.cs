/*
 * Applies damage like its base class, but for objects named as fruit it shows score values instead
 * of the damage dealt. What it shows depends on the object's name and the current level mode, read
 * from FruitManager, GamingManager and the attached FruitInfo.
 */
using com.lanbenex.fps.AI.Projectiles;
using UnityEngine;

public class FruitDamageableComponent : DamageableComponent
{
    protected FruitInfo fruitInfo;

    private Vector3 messagePosition;
    float[] msgArr = new float[2];
    protected override void Awake() {
        base.Awake();
        fruitInfo = GetComponent<FruitInfo>();
    }

    protected override void TakeDamage(Agent inAttacker, float inDamage, Transform inHitTransform, Vector3 inImpulse, string inWeaponID, E_DamageType damageType, E_BodyPart bodyPart = E_BodyPart.Body, bool bodyPartDestroyed = false, bool critical = false, HitInfo hit = null)
    {
        damageHandler.Damage(inDamage);
        // The incoming critical flag is discarded. Names starting with "fruit0" count as critical
        // and are drawn red.
        critical = transform.name.StartsWith("fruit0");
        Color color = critical ? Color.red : Color.green;
        // Objects whose name does not start with "fruit" still take damage but show no message.
        if (transform.name.StartsWith("fruit")) {
            messagePosition = hit != null ? hit.point : inHitTransform.position;
            if (critical) {
                ShowDamageMessage(FruitManager.Instance.BirdHitAdd, messagePosition, color);
            } else if (GamingManager.Instance.CurrentPlayingMap.LevelMode == LevelMode.FruitTime){
                // In FruitTime the message carries two values in an array reused across calls: the
                // hit bonus and the fruit's points.
                msgArr[0] = FruitManager.Instance.FruitHitAdd;
                msgArr[1] = fruitInfo.CurrentFruitData.GetPoints;
                ShowDamageMessage(msgArr, messagePosition, color);
            } else if (GamingManager.Instance.CurrentPlayingMap.LevelMode == LevelMode.FruitHP 
            && fruitInfo != null){
                ShowDamageMessage((float)fruitInfo.CurrentFruitData.GetPoints, messagePosition, Color.yellow);
            }
        } 
    }


    /// <summary>
    /// Every call from TakeDamage above relies on the default size of 20.
    /// </summary>
    public override void ShowDamageMessage(object damage, Vector3 position, Color color, int size = 20)
    {
        HUDManager.ShowMessageAt(damage, color, size, position);
    }
}

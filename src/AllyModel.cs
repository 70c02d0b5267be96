/*
 * Describes an ally's configured combat stats, buffs and upgrade coefficients, and persists its
 * purchase flag, equip index and level. GetParam derives HP, damage or DPS at any level from
 * AllyProp, and the Current, NextLevel, MaxLevel and MinLevel helpers call it with different
 * levels. Init restores stored values once, so MaxLevel needs to be set beforehand, because the
 * level setter rejects values above MaxLevel.
 */
using System;
using UnityEngine;

[Serializable]
public class AllyModel : BaseItemModel{
    private AllyProps allyProp;
    private AllySkills skills;
    private float attackBuff;
    private float criticalBuff; // 暴击几率buff
    private float ammoBuff;
    private int maxLevel;
    private int currentLevel = 1;
    private float upgradeHPCoefficient;
    private float upgradeDamageCoefficient;
    private bool isPurchased;
    /// <summary>
    /// Stored under the "IsEquiped" key as an int rather than a bool.
    /// </summary>
    private int idxEquiped;

    public enum Attributes
    {
        HP,
        Damage,
        DPS
    }
    
    protected float maxLevelParam;
    #region Properties
    public override ItemTypes Type {
        get
        {
            return ItemTypes.Ally;
        }
    }
    public AllyProps AllyProp {
        get{ return allyProp; }
        set { allyProp = value; }
    }

    public string Description
    {
        get
        {
            return Localization.Get(string.Format("ally-desc-{0}", ID));
        }
    }
    
    public AllyModel() {
    }

    public AllySkills Skills {
        get{ return skills; }
        set { skills = value; }
    }
    public float AttackBuff {
        get{ return attackBuff; }
        set { attackBuff = value; }
    }
    public float CriticalBuff {
        get{ return criticalBuff; }
        set { criticalBuff = value; }
    }
    public float AmmoBuff {
        get{ return ammoBuff; }
        set { ammoBuff = value; }
    }
    public int MaxLevel {
        get{ return maxLevel; }
        set { maxLevel = value; }
    }
    public int CurrentLevel {
        get{ return currentLevel; }
        set {
            // Values above MaxLevel are ignored without error; there is no lower bound, so 0 or
            // negative values are accepted.
            if(currentLevel != value && value <= MaxLevel) {
                currentLevel = value;
                SavePropertie("AllyLevel", currentLevel);
            }
        }
    }
    public float UpgradeHPCoefficient {
        get{ return upgradeHPCoefficient; }
        set { upgradeHPCoefficient = value; }
    }
    public float UpgradeDamageCoefficient {
        get{ return upgradeDamageCoefficient; }
        set { upgradeDamageCoefficient = value; }
    }
    public bool IsPurchased {
        get{ return isPurchased; }
        set {
            if (isPurchased != value) {
                isPurchased = value;
                SavePropertie("IsPurchased", isPurchased);
            }
        }
    }
    public int IdxEquiped {
        get{ return idxEquiped; }
        set {
            if (idxEquiped != value) {
                idxEquiped = value;
                SavePropertie("IsEquiped", idxEquiped);
            }
        }
    }
    #endregion
    #region method
    /// <summary>
    /// HP grows by UpgradeHPCoefficient per level, while damage grows by UpgradeDamageCoefficient
    /// times its base per level.
    /// </summary>
    private float GetParam(Attributes attr, int level)
    {
        float param = 0;
        if (attr == Attributes.HP) {
            param = allyProp.HP + UpgradeHPCoefficient * level;
        } else if (attr == Attributes.Damage) {
            param = allyProp.Damage * (1 + UpgradeDamageCoefficient * level);
        } else if (attr == Attributes.DPS) {
            // DPS is level damage times bullets per attack cycle times hit rate, where a cycle is
            // the gaps between bullets plus prepare, hide and interval times; for example, damage
            // 10, 3 bullets, gap 0.1, prepare 0.5, hide 0.2 and interval 1 give 30 / 1.9 ≈ 15.79,
            // and a hit rate of 0.8 makes that ≈ 12.63.
            param = GetParam(Attributes.Damage, level)
                * allyProp.Bullets / (allyProp.BulletInterval * (allyProp.Bullets - 1) + allyProp.AttackPrepare + allyProp.HideTime + allyProp.AttackInterval)
                    * allyProp.HitRate;
        }
        return param;
    }
    public float CurrentParam(Attributes attr)
    {
        return GetParam(attr, currentLevel);
    }
    public float NextLevelParam(Attributes attr)
    {
        if (CurrentLevel < MaxLevel) {
            return GetParam(attr, currentLevel + 1);
        }
        return 0f;
    }
    public float MaxLevelParam(Attributes attr)
    {
        return GetParam(attr, MaxLevel);
    }
    public float MinLevelParam(Attributes attr) {
        // Uses level 0, below the starting level of 1.
        return GetParam(attr, 0);
    }
    
    public int CurrentUpgradePrice
    {
        get
        {
                // Grows with the square of level plus one; for example, level 2 with weight 5
                // costs 100 × 1.5 × 9 = 1350.
                return CaculateGunProperties.CaculateAllyUpgradePrice(currentLevel, allyProp.PriceWeight);
        }
    }
    #endregion
    public override void Init()
    {
        if(isInited)
        {
            return;
        }
        isInited = true;
        IsPurchased = LoadPropertie("IsPurchased", IsPurchased);
        IdxEquiped = LoadPropertie("IsEquiped", IdxEquiped);
        CurrentLevel = LoadPropertie("AllyLevel", CurrentLevel);
    }
}

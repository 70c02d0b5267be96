/*
 * Holds one gun's configured stats and its persisted purchase, equip and level state, and derives
 * level-dependent damage, upgrade price and success rate through CaculateGunProperties. The bool
 * and level setters save through SavePropertie only when the value changes, while the Column
 * setters fill the same fields from text without saving. Init loads the stored values once.
 * Because the item is marked inited before loading, a loaded value that differs from the default
 * is written back at once.
 */
using System;

[Serializable]
public abstract class AbstractGunModel : BaseItemModel
{
    /// <summary>
    /// Starts at 1, so a gun with no stored level loads as level 1.
    /// </summary>
    private int currentLevel = 1;
    private float damage;
    protected float frequencyPerMin;
    private float range;
    private int maxLevel;
    private float upgradeParameter;
    private bool isPurchased = false;
    private bool isEquiped = false;
    private bool saleAble;

    /// <summary>
    /// Cache for MaxLevelDamage; 0 means not yet computed.
    /// </summary>
    protected float maxLevelDamage;

    protected AbstractGunModel()
    {

    }
    public int MaxLevel
    {
        get { return this.maxLevel; }
        set
        {
            maxLevel = value;
        }
    }

    public float Damage
    {
        get { return this.damage; }
        set
        {
            damage = value;
        }
    }

    public virtual float FrequencyPerMin
    {
        get { return this.frequencyPerMin; }
        set
        {
            frequencyPerMin = value;
        }
    }

    public virtual float Range
    {
        get { return this.range; }
        set
        {
            range = value;
        }
    }

    public float UpgradeParameter
    {
        get { return this.upgradeParameter; }
        set
        {
            this.upgradeParameter = value;
        }
    }

    public bool IsPurchased
    {
        get
        {
            return isPurchased;
        }
        set
        {
            if(isPurchased != value)
            {
                this.isPurchased = value;
                SavePropertie("IsPurchased", isPurchased);
            }
        }
    }
    public bool IsEquiped
    {
        get
        {
            return isEquiped;
        }
        set
        {
            if(isEquiped != value)
            {
                isEquiped = value;
                SavePropertie("IsEquiped", isEquiped);
            }
        }
    }
    
    public bool SaleAble
    {
        get
        {
            return saleAble;
        }
        set
        {
            if(saleAble != value)
            {
                this.saleAble = value;
                SavePropertie("SaleAble", saleAble);
            }
        }
    }
    
    /// <summary>
    /// Each Column setter parses text such as "True" or "false"; text that fails to parse sets the
    /// field to false, and none of these setters saves.
    /// </summary>
    public string IsEquipedColumn
    {
        set
        {
            bool.TryParse(value, out isEquiped);
        }
    }
    public string IsPurchasedColumn
    {
        set
        {
            bool.TryParse(value, out isPurchased);
        }
    }
    public string SaleAbleColumn
    {
        set
        {
            bool.TryParse(value, out saleAble);
        }
    }

    public virtual int CurrentLevel
    {
        get { return this.currentLevel; }
        set
        {
            if(currentLevel != value)
            {
                currentLevel = value;
                SavePropertie("GunLevel", currentLevel);
            }
        }
    }

    public virtual float CurrentDamage
    {
        // Depends on Type: weapon and ally types scale by 5% per level, and any other type gives
        // 0.
        get { return CaculateGunProperties.CaculateDamage(CurrentLevel, Damage, Type); }
    }

    public virtual float NextLevelDamage
    {
        get
        {
            // At or above MaxLevel there is no next level, so 0 is returned instead of a damage
            // value.
            if(CurrentLevel < this.MaxLevel)
            {
                return CaculateGunProperties.CaculateDamage(CurrentLevel + 1, Damage, Type);
            }
            else
            {
                return 0;
            }
        }
    }

    public virtual float MaxLevelDamage
    {
        get
        {
                // Computed once; a result of 0 is recomputed on every read, and later changes to
                // Damage or MaxLevel leave the cached value as it was.
                if(this.maxLevelDamage == 0)
                {
                    this.maxLevelDamage = CaculateGunProperties.CaculateDamage(MaxLevel, Damage, Type);
                }
                return this.maxLevelDamage;
        }
    }

    public virtual int CurrentUpgradePrice
    {
        get
        {
                return CaculateGunProperties.CaculateUpgradePrice(this.CurrentLevel, UpgradeParameter);
        }
    }

    public virtual int CurrentUpgradeSuccessRate
    {
        get
        {
            // For example, level 3 gives 7, which is at least 5, so 10 is returned; level 6 gives
            // 4 and level 12 gives -2, and both are returned as they are.
            int successRate = 10 - this.CurrentLevel;
            return successRate >= 5 ? 10 : successRate;
        }
    }

    public override void Init()
    {
        if(isInited)
        {
            return;
        }
        isInited = true;
        IsPurchased = LoadPropertie("IsPurchased", IsPurchased);
        IsEquiped = LoadPropertie("IsEquiped", IsEquiped);
        CurrentLevel = LoadPropertie("GunLevel", CurrentLevel);
    }
}

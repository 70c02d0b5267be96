using System;

[System.Serializable]
public class MonsterProps {
    /// <summary>
    /// Raw comma-separated HP string; GroupHP parses its first one or two parts.
    /// </summary>
    private string hp;
    private string[] groupHP;
    private int level = 1;
    private float hitRate;
    private float damage;
    private int itemCount = 1;

    private int coins;

    public MonsterProps() { }

	/// <summary>
	/// monster id
	/// </summary>
    public int ID { get; set; }

	/// <summary>
	/// monster name of resource folder  Resources/Monsters/{Model}/Prefab/{Model}_Mon.prefab
	/// </summary>
	public string Model { get; set; }

    /// <summary>
    /// the level of monster (default 1)
    /// </summary>
    public int Level
    {
        get
        {
            return level;
        }

        set
        {
            level = value;
        }
    }

    
    /// <summary>
    /// pursuit and attack model  (0: melee 1: gun 2: group)
    /// </summary>
    public int AttackMode { get; set; }

    /// <summary>
    /// monster total hp
    /// </summary>
    public string HP
    {
        get
        {
            return hp;
        }
        // Splits on every assignment; assigning null throws here, so the column must not be null.
        set
        {
            hp = value;
            groupHP = hp.Split(',');
        }
    }

    /// <summary>
    /// Level scaling: base * (1 + 0.3*(Level-1)) + 50*(Level-1). Base 100 at level 3 gives 100*1.6
    /// + 100 = 260. The second entry is 0 when absent or empty. Throws if no HP was set or the
    /// first part is not a number.
    /// </summary>
    public float[] GroupHP
    {
        get
        {
            float[] hp = new float[2];
            hp[0] = float.Parse(groupHP[0]) * (1 + (Level - 1) * 0.3f) + (Level - 1) * 50;

            if (groupHP.Length > 1 && !string.IsNullOrEmpty(groupHP[1]))
            {
                hp[1] = float.Parse(groupHP[1]) * (1 + (Level - 1) * 0.3f) + (Level - 1) * 50;
            }
            else
            {
                hp[1] = 0;
            }
            return hp;
        }
    }

    /// <summary>
    /// the speed of patrol
    /// </summary>
    public float PatrolSpeed { get; set; }

    /// <summary>
    /// the speed of zombie walk，only used in melee zombie
    /// </summary>
    public float WalkSpeed { get; set; }

    /// <summary>
    /// the speed when zombie run
    /// </summary>
    public float RunSpeed { get; set; }

    /// <summary>
    /// Probability of big head
    /// </summary>
    public float HitRate
    {
        // Adds 2 per level above 1, e.g. 10 at level 4 gives 16.
        get
        {
            return hitRate + (Level - 1) * 2;
        }
        set
        {
            hitRate = value;
        }
    }

    /// <summary>
    /// Hit value
    /// </summary>
    public float Damage 
    {
        // Scales 20% per level above 1: 50 at level 3 gives 50 * 1.4 = 70.
        get 
        {
            return damage * (1 + (Level - 1) * 0.2f);
        }

        set 
        {
            damage = value;
        }
    }

    /// <summary>
    /// the interval of fire when zombie attack
    /// </summary>
    public float BulletInterval { get; set; }

    /// <summary>
    /// Shoot a few shots 
    /// </summary>
    public int Bullets { get; set; }

    /// <summary>
    /// zombie attack prepare time 
    /// </summary>
    public float AttackPrepare { get; set; }

    /// <summary>
    /// zombie attack interval
    /// </summary>
    public float AttackInterval { get; set; }

    /// <summary>
    /// if the monster is gun zombie ,It will hide when the be attack  ,hide the time
    /// </summary>
    public float HideTime { get; set; }

    /// <summary>
    /// if the zombie played is attack the 
    /// </summary>
    public int MoveAttack { get; set; }


    public int Coins
    {
        get
        {
            // One extra coin per level above 1.
            return coins + (Level - 1);
        }
        set
        {
            coins = value;
        }
    }
    public int EXP { get; set; }


    //////////////////////////////////////////////////////////////////////////
    //道具掉率

    /// <summary>
    /// 钻石掉率
    /// </summary>
    public float DiamondDrop { get; set; }

    /// <summary>
    /// 电磨炮道具掉率
    /// </summary>
    public float GatlingDrop { get; set; }

    /// <summary>
    /// 复活币道具掉率
    /// </summary>
    public float ReviveDrop { get; set; }

    /// <summary>
    /// 补血道具掉率
    /// </summary>
    public float HealthDrop { get; set; }

    /// <summary>
    /// 减速药水道具掉率
    /// </summary>
    public float DecelerateDrop { get; set; }

    /// <summary>
    /// 肾上腺素道具掉率
    /// </summary>
    public float EpinephrineDrop { get; set; }

    /// <summary>
    /// C4道具掉率
    /// </summary>
    public float C4Drop { get; set; }

    /// <summary>
    /// 无敌锤道具掉率
    /// </summary>
    public float InvincibleDrop { get; set; }

    /// <summary>
    /// 掉落数量
    /// </summary>
    public int ItemCount
    {
        // Read-only with no setter, so reflection never overwrites it; always 1.
        get
        {
            return itemCount;
        }
    }
    #region 新增怪物类型时导致怪物部分武器需要写死以下值

    public E_MonsterWeaponType WeaponType { get; set; }
    public string WeaponId { get; set; }
    #endregion
}

/*
 * Holds one ally skill's numeric effects as a serializable record. Most effects come in pairs: one
 * value for allies and a "self" value. Each property is a plain get/set over its field.
 * Description reads these fields and builds localized text: each positive effect becomes one
 * localized segment through getDesc. The restore entries also pass their frequency.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// 盟友技能
/// </summary>
[System.Serializable]
public class AllySkills
{
    private int id;
    /// <summary>
    /// 技能名稱
    /// </summary>
    private string name;
    /// <summary>
    /// 攻擊加成
    /// </summary>
    private float attackBuff;

    private float selfAttackBuff;

    private float criticalBuff;

    private float selfCriticalBuff;

    private float ammoBuff;

    private float selfAmmoBuff;

    private float restoreFrequency;

    private float restoreHP;

    private float selfRestoreFrequency;

    private float selfRestoreHP;

    /// <summary>
    /// This public parameterless constructor satisfies the new() constraint that DatabaseManager's
    /// query helpers place on row types.
    /// </summary>
    public AllySkills()
    {

    }

    public int ID
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public float AttackBuff
    {
        get
        {
            return attackBuff;
        }
        set
        {
            attackBuff = value;
        }
    }

    public float SelfAttackBuff
    {
        get
        {
            return selfAttackBuff;
        }
        set
        {
            selfAttackBuff = value;
        }
    }

    public float CriticalBuff
    {
        get
        {
            return criticalBuff;
        }
        set
        {
            criticalBuff = value;
        }
    }

    public float SelfCriticalBuff
    {
        get
        {
            return selfCriticalBuff;
        }
        set
        {
            selfCriticalBuff = value;
        }
    }

    public float AmmoBuff
    {
        get
        {
            return ammoBuff;
        }
        set
        {
            ammoBuff = value;
        }
    }

    public float SelfAmmoBuff
    {
        get
        {
            return selfAmmoBuff;
        }
        set
        {
            selfAmmoBuff = value;
        }
    }

    public float RestoreFrequency
    {
        get
        {
            return restoreFrequency;
        }
        set
        {
            restoreFrequency = value;
        }
    }

    public float RestoreHP
    {
        get
        {
            return restoreHP;
        }
        set
        {
            restoreHP = value;
        }
    }

    public float SelfRestoreFrequency
    {
        get
        {
            return selfRestoreFrequency;
        }
        set
        {
            selfRestoreFrequency = value;
        }
    }

    public float SelfRestoreHP
    {
        get
        {
            return selfRestoreHP;
        }
        set
        {
            selfRestoreHP = value;
        }
    }

    /// <summary>
    /// Effects that are zero or negative add nothing, so a skill with no positive value gets an
    /// empty string. Segments always appear in this fixed order. Nothing is inserted between them,
    /// so any spacing has to come from the localized text itself.
    /// </summary>
    public string Description
    {
        get
        {
            StringBuilder sb = new StringBuilder();
            if (attackBuff > 0)
            {
                sb.Append(getDesc("attackBuff", attackBuff));
            }
            if (selfAttackBuff > 0)
            {
                sb.Append(getDesc("selfAttackBuff", selfAttackBuff));
            }
            if (criticalBuff > 0)
            {
                sb.Append(getDesc("criticalBuff", criticalBuff));
            }
            if (selfCriticalBuff > 0)
            {
                sb.Append(getDesc("selfCriticalBuff", selfCriticalBuff));
            }
            if (ammoBuff > 0)
            {
                sb.Append(getDesc("ammoBuff", ammoBuff));
            }
            if (selfAmmoBuff > 0)
            {
                sb.Append(getDesc("selfAmmoBuff", selfAmmoBuff));
            }
            // Only the HP amount decides whether this segment appears. If restoreFrequency is set
            // but restoreHP is 0, no text is produced. The frequency is passed as the second
            // format argument.
            if (restoreHP > 0)
            {
                sb.Append(getDesc("restoreHP", restoreHP, restoreFrequency));
            }
            if (selfRestoreHP > 0)
            {
                sb.Append(getDesc("selfRestoreHP", selfRestoreHP, selfRestoreFrequency));
            }

            return sb.ToString();
        }
    }

    /// <summary>
    /// Builds the key from the tag, so "attackBuff" becomes "ally-skill-attackBuff". The params
    /// array forwards one or two values to Localization.Format as format arguments.
    /// </summary>
    private string getDesc(string tag, params object[] parameters)
    {
        return Localization.Format(string.Format("ally-skill-{0}", tag), parameters);
    }
}

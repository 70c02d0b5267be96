/*
 * Keeps a gun's base stats and derives their values at the current, next and maximum level. It
 * does this by passing CurrentLevel, CurrentLevel + 1 or MaxLevel, together with the base value
 * and Type, to CaculateGunProperties. The DPS properties combine those figures into a sustained
 * rate over one magazine plus its reload. When CurrentLevel is not below MaxLevel, the next-level
 * figures fall back to 0. Max-level reload and ammo are cached in fields on first read. Setters
 * store base values only.
 */
using System;
using UnityEngine;

[Serializable]
public class GunModel : AbstractGunModel
{

    private int maxAmmo;
    private float reloadDuration;
    private float aOE;
    private string scope1;
    private string scope2;
    private bool trialAble;
    /// <summary>
    /// Added to 1 as a fraction in every DPS figure, e.g. 0.2 multiplies the result by 1.2.
    /// </summary>
    private float criticalRating; //暴击几率
    private float bulletSpeed;
    private string projectileBulletName;
    private float impuls = 1500;
    private float effectiveRange = 100;
    private float spread = 1;
    /// <summary>
    /// Final multiplier on each DPS figure, so 2 doubles it.
    /// </summary>
    private int count = 1;
    
    /// <summary>
    /// Filled on the first read of the matching MaxLevel property. If the computed value is itself
    /// 0, it is computed again on each read.
    /// </summary>
    private float maxLevelReloadDuration;
    /// <summary>
    /// Stored as float although CaculateMaxAmmo returns int, so the result is widened on
    /// assignment.
    /// </summary>
    private float maxLevelMaxAmmo;

    public GunModel()
    {
       
    }
    
    public float EffectiveRange
    {
        get { return effectiveRange; }
        set { effectiveRange = value; }
    }
    public float Spread
    {
        get { return spread; }
        set { spread = value; }
    }
    public int Count
    {
        get { return count; }
        set { count = value; }
    }

    public string ProjectileBulletName
    {
        get { return projectileBulletName; }
        set { projectileBulletName = value; }
    }

    public float Impuls
    {
        get { return impuls; }
        set { impuls = value; }
    }

    /// <summary>
    /// Base magazine size before levelling, e.g. a primary weapon with 30 here at level 5 reports
    /// CurrentMaxAmmo 40.
    /// </summary>
    public int MaxAmmo
    {
        get { return this.maxAmmo; }
        set
        {
            this.maxAmmo = value;
        }
    }

    public float ReloadDuration
    {
        get { return this.reloadDuration; }
        set
        {
            this.reloadDuration = value;
        }
    }

    public float AOE
    {
        get { return this.aOE; }
        set { this.aOE = value; }
    }

    public override ItemTypes Type
    {
        get { return this.type; }
        set { this.type = value; }
    }

    public string Scope1
    {
        get
        {
            return this.scope1;
        }
        set
        {
            this.scope1 = value;
        }
    }
    public string Scope2
    {
        get
        {
            return this.scope2;
        }
        set
        {
            this.scope2 = value;
        }
    }

    /// <summary>
    /// Primary and secondary lose 5% per level, e.g. 2 s at level 4 gives 1.6 s. RPG loses 2.5%,
    /// giving 1.8 s. Other types get 0.
    /// </summary>
    public float CurrentReloadDuration
    {
        get
        {
            return CaculateGunProperties.CaculateReloadDuration(CurrentLevel, ReloadDuration, Type);
        }
    }

    public int CurrentMaxAmmo
    {
        get
        {
            return CaculateGunProperties.CaculateMaxAmmo(CurrentLevel, MaxAmmo, Type);
        }
    }

    /// <summary>
    /// The 0 returned at max level feeds NextLevelDPS directly.
    /// </summary>
    public float NextLevelReloadDuration
    {
        get
        {
            if(CurrentLevel < MaxLevel)
            {
                return CaculateGunProperties.CaculateReloadDuration(CurrentLevel + 1, ReloadDuration, Type);
            }
            else
            {
                return 0;
            }
        }
    }

    public float NextLevelMaxAmmo
    {
        get
        {
            if(CurrentLevel < MaxLevel)
            {
                return CaculateGunProperties.CaculateMaxAmmo(CurrentLevel + 1, MaxAmmo, Type);
            }
            else
            {
                return 0;
            }
        }
    }

    public float MaxLevelReloadDuration
    {
        get
        {
            // Same zero-sentinel cache as MaxLevelDamage; later changes to the inputs are ignored.
            if(this.maxLevelReloadDuration == 0)
            {
                this.maxLevelReloadDuration = CaculateGunProperties.CaculateReloadDuration(MaxLevel, ReloadDuration, Type);
            }
            return this.maxLevelReloadDuration;
        }
    }

    /// <summary>
    /// Types other than primary, secondary and RPG compute 0, so this value is never cached for
    /// them.
    /// </summary>
    public float MaxLevelMaxAmmo
    {
        get
        {
            if(this.maxLevelMaxAmmo == 0)
            {
                this.maxLevelMaxAmmo = CaculateGunProperties.CaculateMaxAmmo(MaxLevel, MaxAmmo, Type);
            }
            return this.maxLevelMaxAmmo;
        }
    }
    /// <summary>
    /// Adds nothing beyond the base initialisation.
    /// </summary>
    public override void Init()
    {        
        base.Init();
    }
    
    public bool TrialAble
    {
        get
        {
            return trialAble;
        }
    }
    
    /// <summary>
    /// Write-only text input. bool.TryParse ignores case and leaves trialAble false for text it
    /// cannot parse.
    /// </summary>
    public string TrialAbleColumn
    {
        set
        {
            bool.TryParse(value, out trialAble);
        }
    }

    /// <summary>
    /// Damage across one magazine divided by the time to fire it plus reload, e.g. 10 damage, 30
    /// rounds, 600 per minute, 2 s reload gives 3000 / 5 = 60 per second before crit and Count. One
    /// round with no reload divides by zero.
    /// </summary>
    public float DPS {
        get {
            // The first round fires at time zero, so a magazine takes (ammo - 1) intervals of 60 /
            // rate seconds. Multiplying the time by the rate gives this denominator, and the
            // numerator gets the same factor.
            return (CurrentDamage 
                    * CurrentMaxAmmo * FrequencyPerMin 
                / (60 * (CurrentMaxAmmo - 1) + FrequencyPerMin * CurrentReloadDuration)
                ) * (1.0f + CriticalRating) * Count;
        }
    }

    /// <summary>
    /// At max level the next values are 0, so this evaluates 0/0 and gives NaN.
    /// </summary>
    public float NextLevelDPS {
        get {
            return NextLevelDamage
                * NextLevelMaxAmmo * NextLevelFrequencyPerMin
                    / (60.0f * (NextLevelMaxAmmo - 1) + NextLevelFrequencyPerMin * NextLevelReloadDuration)
                    * (1.0f + NextLevelCriticalRating) * Count;
        }
    }
    
    public float MaxLevelDPS {
        get {
            // The reload and ammo inputs come from the cached fields, while the frequency input is
            // recomputed on every read.
            return MaxLevelDamage
                * MaxLevelMaxAmmo * MaxLevelFrequencyPerMin
                    / (60.0f * (MaxLevelMaxAmmo - 1) + MaxLevelFrequencyPerMin * MaxLevelReloadDuration)
                    * (1.0f + MaxLevelCriticalRating) * Count;
        }
    }

    /// <summary>
    /// Uses the raw fields, bypassing the per-level frequency in the FrequencyPerMin override.
    /// </summary>
    public float DPSLv0 {
        get {
            return Damage 
                * MaxAmmo * frequencyPerMin
                    / (60 * (MaxAmmo - 1) + this.frequencyPerMin * this.ReloadDuration)
                    * (1.0f + CriticalRating) * Count;
        }
    }

    /// <summary>
    /// The getter returns the leveled rate while the setter stores the base, so reading and writing
    /// back adds the bonus again.
    /// </summary>
    public override float FrequencyPerMin {
        get {
            return CaculateGunProperties.CaculateBulletFrequencyPerMin(CurrentLevel, this.frequencyPerMin);
        }
        set {
            this.frequencyPerMin = value;
        }
    }
    public float NextLevelFrequencyPerMin {
        get {
            // Adds one level's worth of rate, e.g. base 600 at level 2 gives 630.
            if(CurrentLevel < MaxLevel)
            {
                return CaculateGunProperties.CaculateBulletFrequencyPerMin(CurrentLevel + 1, this.frequencyPerMin);
            }
            else
            {
                return 0;
            }
        }
    }
    public float MaxLevelFrequencyPerMin {
        get {
            // Not cached, unlike the max-level reload and ammo.
            return CaculateGunProperties.CaculateBulletFrequencyPerMin(MaxLevel, this.frequencyPerMin);
        }
    }
    public float CriticalRating {
        get {
            return this.criticalRating;
        }
        set {
            this.criticalRating = value;
        }
    }

    /// <summary>
    /// Critical rating does not scale with level.
    /// </summary>
    public float NextLevelCriticalRating {
        get {
            return criticalRating;
        }
    }

    public float MaxLevelCriticalRating {
        get {
            return criticalRating;
        }
    }

    public float BulletSpeed {
        get {
            return this.bulletSpeed;
        }
        set {
            this.bulletSpeed = value;
        }
    }

    public int UpwardOnAttack {
        get;
        set;
    }

    public bool IsSignInRewards
    {
        get
        {
            // Flags items whose price leaves remainder 1 when divided by 500, e.g. 1001.
            return CashPrice % 500 == 1;
        }
    }

    /// <summary>
    /// Returns only the gain over the current DPS. Buffs are percentages, e.g. 20 means +20%. Count
    /// applies as in DPS.
    /// </summary>
    public float CalculateDPSAdd(AllyModel ally)
    {
        // Buffs change only damage, crit and magazine size. Rate and reload stay at their
        // current-level values.
        float d = CurrentDamage * (1+ ally.AttackBuff / 100.0f);
        float c = CriticalRating + ally.CriticalBuff / 100.0f;
        
        // Kept as float, so a buff can make a fractional magazine, e.g. 30 rounds with 25% gives
        // 37.5.
        float m = CurrentMaxAmmo * (1 + ally.AmmoBuff / 100.0f);
        
        float dps = (d * m * FrequencyPerMin) / (60f * (m - 1) + FrequencyPerMin * CurrentReloadDuration) * (1 + c) * Count;
        
        // DPS here is the unbuffed figure, so a zero buff on every stat returns 0.
        return dps - DPS;
    }
}

/*
 * Serializable definition of an ally type, holding combat, movement and shop values as plain
 * properties with no validation. AllyInfo reads AttackMode, HitRate and Damage when resolving an
 * attack.
 */
using UnityEngine;

[System.Serializable]
public class AllyProps 
{
    private int id;//从1开始的连续序号
    private string name;
    private int skillID;//兵种所具有的技能
    private float walkSpeed;//走路速度
    /// <summary>
    /// AllyInfo.Attack handles mode 0 with a hit roll and a raycast, does nothing for mode 1, and
    /// only records the target for mode 2. Any other value does nothing there.
    /// </summary>
    private int attackMode;//攻击类型 0：手枪 1:机枪 2:手雷
    private float hp;//体力值
    /// <summary>
    /// AllyInfo.Attack compares this value with Random.value * 100, so 0 never hits and 100 or more
    /// always passes the roll.
    /// </summary>
    private float hitRate;//命中率
    /// <summary>
    /// Pistol hits pass this value unchanged to the struck monster's TakeDamage.
    /// </summary>
    private float damage;//攻击伤害
    private float bulletInterval;//子弹射击间隔
    private int bullets;//子弹数
    private float attackPrepare;//攻击准备时间
    private float attackInterval;//攻击间隔时间
    private float hideTime;//隐藏保护时间
    private float attackRange;//攻击范围
    private float priceWeight;//价格权重
    /// <summary>
    /// Stored as whole numbers, unlike the float price weight.
    /// </summary>
    private int diamonds;//世界范围内购买兵种需要的钻石数
    private int cashPrice;//世界范围内直接购买的价格
    private int scale;

    public int ID
    {
        get {return id;}
        set {id = value;}
    }

    public string Name
    {
        get {return name;}
        set {name = value;}
    }

    public int SkillID
    {
        get {return skillID;}
        set {skillID = value;}
    }

    public float WalkSpeed
    {
        get {return walkSpeed;}
        set {walkSpeed = value;}
    }
    
    public int AttackMode
    {
        get {return attackMode;}
        set {attackMode = value;}
    }

    public float HP
    {
        get {return hp;}
        set {hp = value;}
    }
    
    public float HitRate
    {
        get {return hitRate;}
        set {hitRate = value;}
    }

    public float Damage
    {
        get {return damage;}
        set {damage = value;}
    }

    public float BulletInterval
    {
        get {return bulletInterval;}
        set {bulletInterval = value;}
    }
    
    public int Bullets
    {
        get {return bullets;}
        set {bullets = value;} 
    }

    public float AttackPrepare
    {
        get {return attackPrepare;}
        set {attackPrepare = value;}
    }

    public float AttackInterval
    {
        get {return attackInterval;}
        set {attackInterval = value;}
    }

    public float HideTime
    {
        get {return hideTime;}
        set {hideTime = value;}
    }

    public float AttackRange
    {
        get {return attackRange;}
        set {attackRange = value;}
    }

    public float PriceWeight
    {
        get {return priceWeight;}
        set {priceWeight = value;}
    }

    public int Diamonds
    {
        get {return diamonds;}
        set {diamonds = value;}
    }
    
    public int CashPrice
    {
        get {return cashPrice;}
        set {cashPrice = value;}
    }

    public int Scale
    {
        get { return scale; }
        set { scale = value; }
    }
}

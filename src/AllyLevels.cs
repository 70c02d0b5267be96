/*
 * Serializable record of one ally level entry: an ID, a maximum level, hit points and damage,
 * stored as plain get/set properties with no checks.
 */
using UnityEngine;

[System.Serializable]
public class AllyLevels
{
    private int id;
    private int maxLevel;
    private int hp;
    private float damage;

    public int ID
    {
        get { return id; }
        set { id = value; }
    }

    public int MaxLevel
    {
        get { return maxLevel; }
        set { maxLevel = value; }
    }

    public int HP
    {
        get { return hp; }
        set { hp = value; }
    }

    public float Damage
    {
        get { return damage; }
        set { damage = value; }
    }
}

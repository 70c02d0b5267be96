/*
 * Static formulas that turn a level and a base value into upgraded stats and upgrade prices,
 * chosen per item type.
 */
using UnityEngine;

public class CaculateGunProperties {
    
    public static float CaculateDamage(int gunLevel, float baseDamage, ItemTypes gunType)
    {
        float result = 0;
        switch(gunType)
        {
        case ItemTypes.PrimaryWeapon:
        case ItemTypes.SecondaryWeapon:
        case ItemTypes.RPG:
            // Adds 5% of base per level, so base 20 at level 4 gives 24; types not listed give 0.
            result = baseDamage * (1 + 0.05f * gunLevel);
            break;
        case ItemTypes.Ally:
            result = baseDamage * (1 + 0.05f * gunLevel);
            break;
        default:
            break;
        }
        return result;
    }
    
    public static float CaculateBulletFrequencyPerMin(int gunLevel, float baseFrequencyPerMin)
    {
        // Adds a flat 10 per level to the base rate.
        return baseFrequencyPerMin + gunLevel * 10;
    }
    
    public static int CaculateMaxAmmo(int gunLevel, int baseMaxAmmo, ItemTypes gunType)
    {
        int maxAmmo = 0;
        switch(gunType)
        {
        case ItemTypes.SecondaryWeapon:
            maxAmmo = baseMaxAmmo;
            break;
        case ItemTypes.PrimaryWeapon:
            // Only primary weapons gain ammo, 2 per level; types not listed give 0.
            maxAmmo = baseMaxAmmo + 2 * gunLevel;
            break;
        case ItemTypes.RPG:
            maxAmmo = baseMaxAmmo;
            break;
        default:
            break;
        }
        return maxAmmo;
    }
    
    public static float CaculateReloadDuration(int gunLevel, float baseReloadDuration, ItemTypes gunType)
    {
        float result = 0;
        switch(gunType)
        {
        case ItemTypes.PrimaryWeapon:
        case ItemTypes.SecondaryWeapon:
            // Shrinks 5% per level (2.5% for RPG) with no floor, so level 20 reaches 0 and higher
            // levels go negative.
            result = baseReloadDuration * (1 - 0.05f * gunLevel);
            break;
        case ItemTypes.RPG:
            result = baseReloadDuration * (1 - 0.025f * gunLevel);
            break;
        default:
            break;
        }
        return result;
    }
    
    public static int CaculateUpgradePrice(int currentGunLevel, float upgradeParameter)
    {
        int cashPrice = 0;
        // For example, level 2 with parameter 5 gives 1000 × 1.5 × 3 = 4500.
        cashPrice = Mathf.RoundToInt(1000 * (1 + (upgradeParameter / 10)) * (1 + currentGunLevel));
        return cashPrice;
    }
    
    public static int CaculateAllyUpgradePrice(int currentAllyLevel, float priceWeight)
    {
        return Mathf.RoundToInt(100 * (1 + priceWeight / 10) * Mathf.Pow(1 + currentAllyLevel, 2));
    }
    
}

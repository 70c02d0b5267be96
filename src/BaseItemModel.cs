/*
 * Common base for shop items: identity, prices and a once-only Init. Its save and load helpers key
 * each value by the item's ID followed by the property name in the "Items" group of xDataPrefs.
 */
using System;
using UnityEngine;


[Serializable]
public class BaseItemModel
{
    private string id;
    private string name;
    private int cashPrice;
    private int unlockLevel;
    private int scale = 300;

    protected ItemTypes type;

    public BaseItemModel()
    {
    }
    protected bool isInited;
    
    public string ID
    {
        get { return id.Trim(); }
        set
        {
            this.id = value.Trim();

        }
    }

    public string Name
    {
        get { return name.Trim(); }
        set
        {
            this.name = value.Trim();
        }
    }
    
    public string LocalizedName
    {
        get {
            return Localization.Get(ID);
        }
    }

    public string CName
    {
        // Removes spaces and hyphens, so "Mk - 2 Rifle" becomes "Mk2Rifle"; this is the key passed
        // to Discount.Get.
        get { return this.Name.Trim().Replace(" ", string.Empty).Replace("-", string.Empty); }
    }
    
    public int CashPrice
    {
        get { return cashPrice; }
        set { cashPrice = value; }
    }
    
    public virtual ItemTypes Type
    {
        get { return type; }
        set{ this.type = value; }
    }
    
    

    public int DiamondPrice
    {
        get
        {
            return GameManager.ConvertCashToDiamond(CashPrice);
        }
    }

    public int DiscountDiamondPrice
    {
        get
        {
            // The discount value is scaled by 0.1 and clamped to 0–1, then the product is
            // truncated: a value of 8 on 250 diamonds gives 200, while 10 or more keeps the full
            // price.
            return (int)(DiamondPrice * Mathf.Clamp01(Discount.Get(CName) * 0.1f));
        }
    }

    public int UnlockLevel{
        get{ return unlockLevel; }
        set{ unlockLevel = value; }
    }

    public int Scale
    {
        get { return scale; }
        set { scale = value; }
    }

    public virtual void Init()
    {
        if(isInited)
        {
            return;
        }
        isInited = true;
    }

    protected void SavePropertie(string propertieName, object value)
    {
        // Writes made before Init, such as while the item is being filled from data, are dropped.
        if (!isInited)
            return;
        xDataPrefs.Set("Items", ID + propertieName, value);
    }
    protected T LoadPropertie<T>(string propertieName, T defaultValue)
    {
        return xDataPrefs.Get("Items", ID + propertieName, defaultValue);
    }
}

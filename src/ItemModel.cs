/*
 * A consumable shop item whose stock is persisted. Use spends one from stock or, when none is
 * left, buys a single use with diamonds, then reports success to the callback.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemModel : BaseItemModel
{
    public enum ItemName
    {
        Revive,
        Gatling,
        Decelerate,
        Health,
        Epinephrine,
        C4,
        Invincible
    }
    
    private int itemsStock;
    
    public ItemModel()
    {
    }
    
    public string Description
    {
        get
        {
            return Localization.Get(string.Format("item-desc-{0}", ID));
        }
    }
    
    public int ItemsStock
    {
        get
        {
            return this.itemsStock;
        }
        set
        {
            // Saves on every set, even with an unchanged value, but only after Init.
            this.itemsStock = value;
            SavePropertie("ItemsStock", itemsStock);
        }
    }
    
    public override ItemTypes Type {
        get {
            return ItemTypes.Item;
        }
    }

    public override void Init()
    {
        if(isInited)
        {
            return;
        }
        isInited = true;
        ItemsStock = LoadPropertie("ItemsStock", itemsStock);
    }

    public void Use(Action<bool> action)
    {
        var done = new Action<bool>((result) => {
            action(result);
        });
        if(this.ItemsStock > 0)
        {
            this.ItemsStock--;
            done(true);
        }
        else
        {
            // Fails without a purchase attempt only when diamonds are short and the store is
            // undefined; otherwise the purchase is tried, and a diamond purchase does not add to
            // stock.
            if(GameManager.PlayerDiamond < DiamondPrice && IAP.IAPInitialize.StoreIsUndefined)
            {
                UIPopup.ShowMessage("msg-purchase-failed", (ret) => {
                    done(false);
                });
            }
            else
            {
                GameManager.PurchaseWithDiamond(DiamondPrice, (result) => {
                    // The result is a nullable bool; null counts as failure.
                    if(result != null && result == true)
                    {
                        UIToast.ShowUseDiamonds(DiamondPrice);
                        done(true);
                    }
                    else
                    {
                        done(false);
                    }
                });
            }
        }

    }
}

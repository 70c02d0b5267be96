/*
 * Gun sale panel whose Draw shows the gun's name, its 3D model and a price. The price comes from
 * the store listing for the IAP SKU that matches the gun's CName, or else from the gun's
 * discounted diamond price. Purge destroys the model.
 */
using UnityEngine;

public class UISaleWeapon : MonoBehaviour {
	public GameObject goModel;
	public UILabel lbGunName;
	public UILabel lbGunPrice;
	public UISprite sprite;

	private GameObject goGun;

	public void Draw(string gunID, bool useIAP = false) {
		if(string.IsNullOrEmpty(gunID))
			return;

		GunModel gun = ItemsDataBase.Instance.GetGunByID(gunID);
		lbGunName.text = gun.LocalizedName;

		GameObject prefab = Resources.Load<GameObject>(string.Format("Weapons/_Models/{0}", gunID));
		goGun = (!prefab) ? null : GameObjectUtils.Instantiate(prefab);
		if(goGun) {
			goGun.transform.parent = goModel.transform;
			goGun.transform.Rotate(0f, -90f, 0f);
		    goGun.transform.localScale = Vector3.one * gun.Scale;
			goGun.transform.localPosition = Vector3.zero;
			vp_Layer.Set(goGun, UIMapState.UIModelLayer, true);
		}

		if(useIAP) {
			string iapSKU = gun.CName;
			// A CName with no matching IAPSKU member logs an error and leaves the price label
			// unchanged.
			if(System.Enum.IsDefined(typeof(IAPSKU), iapSKU))
				lbGunPrice.text = IAP.IAPInitialize.GetIAPInfo((IAPSKU)System.Enum.Parse(typeof(IAPSKU), iapSKU)).Details.Price;
			else
				DEBUG.LogError(string.Format("Undefine IAPSKU:{0}", iapSKU), null);
		}
		else
			lbGunPrice.text = gun.DiscountDiamondPrice.ToString();
		// The currency sprite is shown only for diamond prices.
		sprite.enabled = !useIAP;
	}

	public void Purge() {
		Destroy(goGun);
	}
}

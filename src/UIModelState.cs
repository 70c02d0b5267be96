/*
 * Holds the widgets of the model-viewer screen and forwards its button actions to the action
 * running in the PlayMaker FSM named "FSM" on the same object. Each forwarding method does nothing
 * when that active action does not implement IModelState, so the current FSM state decides what
 * Next, Upgrade or a purchase does.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using HutongGames.PlayMaker;

public class UIModelState : MonoBehaviour {
	public ModelsSlider modelsSlider;
	public UISprite arrowLeft;
	public UISprite arrowRight;
	public UILabel lblName;
	public UILabel lblLevel;
	public UILabel lblUnlockLevel;
	public GameObject markEuipped;

	public GameObject detailsWeapon;
	public Transform tfDPSAdd;
	public FPSGunSlider gunDPS;
	public FPSGunSlider gunMaxAmmo;
	public FPSGunSlider gunReloadDuration;
	public FPSGunSlider gunRange;

	public GameObject detailsAlly;
	public FPSGunSlider allyDPS;
	public FPSGunSlider allyHP;
	public UILabel lblAllySkill;
	public UILabel lblAllyDesc;

	public GameObject detailsItem;
	public UILabel lblItemOwn;
	public UILabel lblItemDesc;

	public GameObject tagLock;

	public GameObject buttons;
	public GameObject btnSignInRewards;
	public GameObject beforeBuy;
	public UIWidget wgtVirtualCurrency;
	public UILabel lblCashPrice;
	public UILabel lblDiamondPrice;
	public UIWidget wgtRealCurrency;
	public IAPInvisible btnIAP;

	public GameObject afterBuy;
	public UILabel lblUpgradePrice;
	public GameObject btnUpgrade;
	public GameObject btnEuip;
	public GameObject btnDiseuip;
	public GameObject equiped;
	public GameObject goUpgraded;

	public GuideFinger guideFinger;
	/// <summary>
	/// Static, so all instances share the flags, and they remain until ClearSaleFlags empties them.
	/// </summary>
	public static List<string> SaleFlags = new List<string>();

	public UIStoreCtrlButton CtrlButton {
		// Looked up on each access rather than cached.
		get { return beforeBuy.GetComponent<UIStoreCtrlButton>(); }
	}

	private IModelState CurrentModelState {
		// The FSM is fetched on every read, so each forwarding call sees the state that is active
		// at that moment.
		get {
			Fsm fsm = HutongGames.PlayMaker.ActionHelpers.GetGameObjectFsm(gameObject, "FSM").Fsm;
			return fsm.ActiveState.ActiveAction as IModelState;
		}
	}

	public void Next() {
		if(CurrentModelState != null)
			CurrentModelState.Next();
	}

	public void Previous() {
		if(CurrentModelState != null)
			CurrentModelState.Previous();
	}

	/// <summary>
	/// isEquiped is passed through unchanged; the active action decides what it means.
	/// </summary>
	public void Equip(bool isEquiped) {
		if(CurrentModelState != null)
			CurrentModelState.Equip(isEquiped);
	}

	public void Upgrade() {
		if(CurrentModelState != null)
			CurrentModelState.Upgrade();
	}

	public void PurchaseWithCoins() {
		if(CurrentModelState != null)
			CurrentModelState.PurchaseWithCoins();
	}

	public void PurchaseWithDiamonds() {
		if(CurrentModelState != null)
			CurrentModelState.PurchaseWithDiamonds();
	}

	public void ClearSaleFlags() {
		SaleFlags.Clear();
	}
}

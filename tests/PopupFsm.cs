using System;
using System.Collections;
using System.Reflection;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// The popup as the UI scene holds it: the "UI_Popup" FSM on the object in the global
/// "UI_FSM/Popup". Its "Idle" state runs UIPopup; each page event leads to a page state of that
/// name (NotEnoughPower runs UIPopupEntity); a "UI_Popup_Result/X" event from a page stores X in
/// "result" and goes back to "Idle". Every widget and sale view is a child object.
/// </summary>
static class PopupFsm
{
	/// <summary>Sets a FSM int and finishes.</summary>
	public class Store : FsmStateAction
	{
		public FsmInt result = new FsmInt("result");
		public int value;

		public override void OnEnter()
		{
			result.Value = value;
			Finish();
		}
	}

	static readonly string[] views = { "view_3d", "UIView3D", "normal_sale", "UINormalSale", "special_sale", "UISpecialSale",
		"sale_package", "UISalePackage", "sale_items", "UISaleItems", "sale_goldpack", "UISaleGoldPack", "sale_vip", "UISaleVIP" };

	/// <summary>Empties the static queues of the popup, toast, treasure box and drop-down that earlier tests left.</summary>
	public static void Clear()
	{
		foreach (Type t in new[] { typeof(UIPopup), typeof(UIPopupEntity), typeof(UIToast), typeof(UITreasureBox), typeof(UIDropDown) })
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
			{
				if (f.FieldType.IsValueType || f.IsInitOnly)
					continue;
				object v = f.GetValue(null);
				if (v is ICollection)
					v.GetType().GetMethod("Clear").Invoke(v, null);
				else
					f.SetValue(null, null);
			}
		}
	}

	/// <summary>Builds the popup, with empty queues, and returns its UIPopup action.</summary>
	public static UIPopup Build()
	{
		Clear();
		GameObject root = new GameObject("Popup");
		root.SetActive(false);
		UIPopup popup = new UIPopup { storeResult = new FsmInt("result") };
		Fill(popup, root.transform);
		PlayMakerFSM fsm = root.AddComponent<PlayMakerFSM>();
		fsm.FsmName = "UI_Popup";
		fsm.Fsm.AddState("Idle", popup);
		foreach (string r in Enum.GetNames(typeof(UIPopupResult)))
		{
			fsm.Fsm.AddState(r, new Store { value = (int)Enum.Parse(typeof(UIPopupResult), r) });
			fsm.Fsm.AddTransition(r, Fsm.FinishedEvent, "Idle");
		}
		foreach (FieldInfo f in typeof(UIPopup).GetFields())
		{
			if (f.FieldType != typeof(FsmEvent))
				continue;
			f.SetValue(popup, new FsmEvent(f.Name));
			fsm.Fsm.AddState(f.Name, f.Name == "NotEnoughPower" ? new FsmStateAction[] { new UIPopupEntity() } : new FsmStateAction[0]);
			fsm.Fsm.AddTransition("Idle", f.Name, f.Name);
			foreach (string r in Enum.GetNames(typeof(UIPopupResult)))
				fsm.Fsm.AddTransition(f.Name, "UI_Popup_Result/" + r, r);
		}
		FsmVariables.GlobalVariables.GetFsmGameObject("UI_FSM/Popup").Value = root;
		root.SetActive(true);
		return popup;
	}

	/// <summary>Creates a child for every unset label, sprite, widget, object, slider and sale view field.</summary>
	public static void Fill(object target, Transform parent)
	{
		foreach (FieldInfo f in target.GetType().GetFields())
		{
			Type t = f.FieldType;
			int view = Array.IndexOf(views, f.Name);
			if (f.GetValue(target) != null || !(t == typeof(GameObject) || t == typeof(Camera) || t == typeof(FPSGunSlider) || view >= 0
				|| t == typeof(UILabel) || t == typeof(UISprite) || t == typeof(UIWidget) || t == typeof(TreasureBoxModel)))
				continue;
			GameObject go = new GameObject(f.Name);
			go.transform.parent = parent;
			if (t == typeof(GameObject))
			{
				f.SetValue(target, go);
				continue;
			}
			if (view >= 0)
				t = typeof(UIPopup).Assembly.GetType(views[view + 1]);
			if (t == typeof(FPSGunSlider))
			{
				go.AddComponent<UISlider>().backgroundWidget = go.AddComponent<UIWidget>();
				go.GetComponent<UIWidget>().width = 232;
			}
			Component c = go.AddComponent(t);
			f.SetValue(target, c);
			Fill(c, go.transform);
		}
	}

	/// <summary>Answers the popup on screen.</summary>
	public static void Answer(UIPopupResult result)
	{
		UIPopup.FSM.SendEvent("UI_Popup_Result/" + result);
	}

	public static string State
	{
		get { return UIPopup.FSM.ActiveStateName; }
	}
}

using System;
using System.Collections;
using System.Reflection;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// The popup as the UI scene holds it: FSM "UI_Popup" on the global "UI_FSM/Popup". "Idle" runs
/// UIPopup; each page event leads to its page (NotEnoughPower runs UIPopupEntity), where
/// "UI_Popup_Result/X" stores X in "result" and returns to "Idle".
/// </summary>
static class PopupFsm
{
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
		"sale_package", "UISalePackage", "sale_items", "UISaleItems", "sale_goldpack", "UISaleGoldPack" };

	/// <summary>Empties the static queues now and at every engine reset.</summary>
	public static void Clear()
	{
		Engine.Resetting -= Clear;
		Engine.Resetting += Clear;
		foreach (Type t in new[] { typeof(UIPopup), typeof(UIPopupEntity), typeof(UIToast), typeof(UITreasureBox), typeof(UIDropDown) })
			foreach (FieldInfo f in t.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
				if (f.GetValue(null) is ICollection)
					f.FieldType.GetMethod("Clear").Invoke(f.GetValue(null), null);
				else if (!f.FieldType.IsValueType)
					f.SetValue(null, null);
	}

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
		string[] results = Enum.GetNames(typeof(UIPopupResult));
		for (int i = 0; i < results.Length; i++)
		{
			fsm.Fsm.AddState(results[i], new Store { value = i });
			fsm.Fsm.AddTransition(results[i], Fsm.FinishedEvent, "Idle");
		}
		foreach (FieldInfo f in typeof(UIPopup).GetFields())
		{
			if (f.FieldType != typeof(FsmEvent))
				continue;
			f.SetValue(popup, new FsmEvent(f.Name));
			fsm.Fsm.AddState(f.Name, f.Name == "NotEnoughPower" ? new FsmStateAction[] { new UIPopupEntity() } : null);
			fsm.Fsm.AddTransition("Idle", f.Name, f.Name);
			foreach (string r in results)
				fsm.Fsm.AddTransition(f.Name, "UI_Popup_Result/" + r, r);
		}
		FsmVariables.GlobalVariables.GetFsmGameObject("UI_FSM/Popup").Value = root;
		root.SetActive(true);
		return popup;
	}

	/// <summary>Gives each unset widget, object and view field a child object.</summary>
	public static void Fill(object target, Transform parent)
	{
		foreach (FieldInfo f in target.GetType().GetFields())
		{
			Type t = f.FieldType;
			int view = Array.IndexOf(views, f.Name);
			if (f.GetValue(target) != null || view < 0 && Array.IndexOf(new[] { typeof(GameObject), typeof(Camera), typeof(FPSGunSlider),
				typeof(UILabel), typeof(UISprite), typeof(UIWidget), typeof(TreasureBoxModel), typeof(UISaleVIP) }, t) < 0)
				continue;
			GameObject go = new GameObject(f.Name);
			go.transform.parent = parent;
			if (t == typeof(GameObject))
			{
				f.SetValue(target, go);
				continue;
			}
			if (t == typeof(FPSGunSlider))
				(go.AddComponent<UISlider>().backgroundWidget = go.AddComponent<UIWidget>()).width = 232;
			Component c = go.AddComponent(view < 0 ? t : t.Assembly.GetType(views[view + 1]));
			f.SetValue(target, c);
			Fill(c, go.transform);
		}
	}

	/// <summary>Answers the page on screen, then runs that many frames.</summary>
	public static void Answer(UIPopupResult result, int frames = 1)
	{
		UIPopup.FSM.SendEvent("UI_Popup_Result/" + result);
		GameTest.Tick(frames);
	}

	public static string State
	{
		get { return UIPopup.FSM.ActiveStateName; }
	}
}

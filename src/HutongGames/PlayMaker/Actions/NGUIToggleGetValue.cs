/*
 * Copies the current value of the UIToggle on the owner-default GameObject into a Bool variable
 * once on enter.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("NGUI")]
	[Tooltip("Saves the value of a toggle to a variable")]
	public class NGUIToggleGetValue : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent(typeof(UIToggle))]
		[Tooltip("NGUI toggle")]
		public FsmOwnerDefault NguiToggle;

		[RequiredField]
		[UIHint(UIHint.Variable)]
		[Tooltip("Variable to store the toggle's value")]
		public FsmBool storeValue;

		public override void Reset()
		{
			NguiToggle = null;
			storeValue = null;
		}

		public override void OnEnter()
		{
			DoGetToggle();
			Finish ();
		}

		void DoGetToggle()
		{
			// Unset fields, or a GameObject without a UIToggle, leave storeValue unchanged;
			// OnEnter still calls Finish.
			if (NguiToggle == null || storeValue == null) return;

			var uiToggle = Fsm.GetOwnerDefaultTarget(NguiToggle).GetComponent<UIToggle>();
			if (uiToggle == null) return;
			storeValue.Value = uiToggle.value;
		}
	}
}

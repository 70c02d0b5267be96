/*
 * Writes newValue into the UIToggle on the owner-default GameObject once on enter, then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("NGUI")]
	[Tooltip("Sets the value of the toggle")]
	public class NGUIToggleSetValue : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent(typeof(UIToggle))]
		[Tooltip("NGUI toggle")]
		public FsmOwnerDefault NguiToggle;

		[RequiredField]
		[Tooltip("New toggle value")]
		public FsmBool newValue;

		public override void Reset()
		{
			NguiToggle = null;
			newValue = null;
		}
		
		public override void OnEnter()
		{
			DoSetToggle();
			Finish ();
		}

		void DoSetToggle()
		{
			// Returns without change when a field is unset or no UIToggle is found.
			if (NguiToggle == null || newValue == null) return;
			
			var uiToggle = Fsm.GetOwnerDefaultTarget(NguiToggle).GetComponent<UIToggle>();
			if (uiToggle == null) return;
			uiToggle.value = newValue.Value;
		}
	}
}

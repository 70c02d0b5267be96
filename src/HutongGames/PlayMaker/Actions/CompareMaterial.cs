/*
 * Compares two PlayMaker Material variables, stores the result in a Bool and sends the equal or
 * not-equal event, once on enter or every frame when everyFrame is set.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Material)]
	public class CompareMaterial : FsmStateAction {

		[RequiredField]
		[UIHint(UIHint.Variable)]
		[Title("Material")]
		[Tooltip("A Material variable to compare.")]
		public FsmMaterial materialVariable;
		
		[RequiredField]
		[Tooltip("Compare the variable with this Material")]
		public FsmMaterial compareTo;
		
		[Tooltip("Send this event if Material are equal")]
		public FsmEvent equalEvent;
		
		[Tooltip("Send this event if Material are not equal")]
		public FsmEvent notEqualEvent;
		
		[UIHint(UIHint.Variable)]
		[Tooltip("Store the result of the check in a Bool Variable. (True if equal, false if not equal).")]
		public FsmBool storeResult;
		
		[Tooltip("Repeat every frame. Useful if you're waiting for a true or false result.")]
		public bool everyFrame;
		
		public override void Reset()
		{
			materialVariable = null;
			compareTo = null;
			equalEvent = null;
			notEqualEvent = null;
			storeResult = null;
			everyFrame = false;
		}

		public override void OnEnter()
		{
			DoGameObjectCompare();
			
			if (!everyFrame)
				Finish();
		}
		
		public override void OnUpdate()
		{
			DoGameObjectCompare();
		}
		
		void DoGameObjectCompare()
		{
			// Uses UnityEngine.Object equality, so two separate Material instances with identical
			// settings compare as unequal, and two empty variables compare as equal.
			bool isEqual = (materialVariable.Value == compareTo.Value);
			
			storeResult.Value = isEqual;
			
			// At most one event is sent per check; when neither event is set, only storeResult
			// changes.
			if (isEqual && equalEvent != null)
			{
				Fsm.Event(equalEvent);
				return;
			}
			
			if (!isEqual && notEqualEvent != null)
			{
				Fsm.Event(notEqualEvent);
			}
		}
	}
}

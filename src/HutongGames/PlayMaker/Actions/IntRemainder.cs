/*
 * Stores integer1 modulo integer2 in storeResult once on enter, then finishes.
 */
using System;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Math)]
	public class IntRemainder : FsmStateAction {

		[RequiredField]
		public FsmInt integer1;

		[RequiredField]
		public FsmInt integer2;

		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmInt storeResult;
		
		public override void Reset()
		{
			integer1 = null;
			integer2 = null;
			storeResult = null;
		}
		
		public override void OnEnter()
		{			
			// The C# % operator keeps the sign of integer1, e.g. -7 % 3 gives -1 and 7 % -3 gives
			// 1.
			storeResult.Value = integer1.Value % integer2.Value;
			
			Finish();
		}
	}
}

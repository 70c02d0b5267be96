// Stand-in for PlayMaker (HutongGames.PlayMaker): ActionHelpers and FsmTime.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public static class ActionHelpers
	{
		/// <summary>The FSM named fsmName on that object (the first one when the name is empty), or null.</summary>
		public static PlayMakerFSM GetGameObjectFsm(GameObject go, string fsmName)
		{
			foreach (PlayMakerFSM fsm in PlayMakerFSM.On(go, false))
			{
				if (string.IsNullOrEmpty(fsmName) || fsm.FsmName == fsmName)
					return fsm;
			}
			return null;
		}
	}

	public static class FsmTime
	{
		public static float RealtimeSinceStartup
		{
			get { return Time.realtimeSinceStartup; }
		}
	}
}

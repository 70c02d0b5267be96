/*
 * Plays the assigned ParticleSystem and its children on enter; Finish is not called here.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("ParticleSystem")]
	public class PlayParticleSystem : FsmStateAction
	{
		public ParticleSystem ps;

        public PlayParticleSystem()
		{
		}

		public override void OnEnter()
		{
			this.ps.Play(true);
		}
	}
}

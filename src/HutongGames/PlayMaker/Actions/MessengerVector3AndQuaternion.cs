/*
 * Broadcasts a position and rotation on the configured Messenger event; the base class decides
 * whether it repeats every frame or on an interval.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Messenger")]
	public class MessengerVector3AndQuaternion : MessengerPlayMakerBase
	{
		[RequiredField]
		public FsmVector3 position;
		[RequiredField]
		public FsmQuaternion rotation;

		public MessengerVector3AndQuaternion()
		{
        }

		public override void DoMessenger()
		{
			Messenger.Broadcast<Vector3, Quaternion>(this.messengerEvent.Value, this.position.Value, this.rotation.Value);
		}
	}
}

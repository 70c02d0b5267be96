/*
 * Broadcasts an AudioClip on the configured Messenger event, adding a position and rotation only
 * when both are set.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Messenger")]
	public class MessengerPlayAudioClip : MessengerPlayMakerBase
	{
		[ObjectType(typeof(AudioClip)), RequiredField]
		public FsmObject audioClip;
		public FsmVector3 position;
		public FsmQuaternion rotation;

		public MessengerPlayAudioClip()
		{
		}

		public override void DoMessenger()
		{
			if (this.audioClip.IsNone)
			{
				return;
			}
			// If either pose value is None, only the clip-only signature is broadcast, so pose
			// listeners receive nothing.
			if (this.position.IsNone || this.rotation.IsNone)
			{
				Messenger.Broadcast<AudioClip>(this.messengerEvent.Value, this.audioClip.Value as AudioClip);
				return;
			}
			Messenger.Broadcast<AudioClip, Vector3, Quaternion>(this.messengerEvent.Value, this.audioClip.Value as AudioClip, this.position.Value, this.rotation.Value);
		}
	}
}

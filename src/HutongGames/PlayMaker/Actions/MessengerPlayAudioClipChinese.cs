/*
 * Sends the same broadcast as its base, but only when Localization.language is exactly "Chinese";
 * otherwise nothing happens.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Messenger")]
	public class MessengerPlayAudioClipChinese : MessengerPlayAudioClip
	{
		public MessengerPlayAudioClipChinese()
		{
		}

		public override void DoMessenger()
		{
			if (Localization.language == "Chinese")
			{
				base.DoMessenger();
			}
		}
	}
}

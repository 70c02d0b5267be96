/*
 * Registers with the active effects camera in AWAKE or START states, and unregisters on STOP,
 * SLEEP or destruction.
 */
using UnityEngine;

public class CameraEffectsCall : UIStateMonoBehaviour
{
	public float depth;

	protected override void OnDestroy()
	{
		CameraEffectsBase.Remove(this);
	}

	protected override void OnStateChange(UIState state)
	{
		if (state != UIState.AWAKE && state != UIState.START)
		{
			if (state == UIState.STOP || state == UIState.SLEEP)
			{
				CameraEffectsBase.Remove(this);
			}
		}
		else
		{
			CameraEffectsBase.Add(this);
		}
	}
}

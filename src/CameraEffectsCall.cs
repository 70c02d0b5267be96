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
		UIState uIState = state;
		// AWAKE and START register the call; STOP and SLEEP unregister it. Other states leave it
		// as is.
		if (uIState != UIState.AWAKE && uIState != UIState.START)
		{
			if (uIState == UIState.STOP || uIState == UIState.SLEEP)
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

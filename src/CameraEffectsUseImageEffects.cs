using UnityEngine;

public class CameraEffectsUseImageEffects : CameraEffectsBase
{
	public MonoBehaviour[] imageEffects;

	protected override bool doRender(float depth)
	{
		// With an empty array the base is never called, so the camera is left untouched.
		if (this.imageEffects.Length > 0 && base.doRender(depth))
		{
			MonoBehaviour[] array = this.imageEffects;
			for (int i = 0; i < array.Length; i++)
			{
				MonoBehaviour monoBehaviour = array[i];
				monoBehaviour.enabled = this.mCamera.enabled;
			}
			return true;
		}
		return false;
	}
}

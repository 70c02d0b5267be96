/*
 * Effects camera that enables or disables image-effect behaviours to match the camera whenever its
 * depth changes.
 */
using UnityEngine;

public class CameraEffectsUseImageEffects : CameraEffectsBase
{
	public MonoBehaviour[] imageEffects;

	protected override bool doRender(float depth)
	{
		// An empty array skips the base call, leaving the camera untouched.
		if (this.imageEffects.Length > 0 && base.doRender(depth))
		{
			foreach (MonoBehaviour imageEffect in this.imageEffects)
			{
				imageEffect.enabled = this.mCamera.enabled;
			}
			return true;
		}
		return false;
	}
}

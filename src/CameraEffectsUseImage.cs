/*
 * Effects camera that also shows or hides GameObjects to match the camera whenever its depth
 * changes.
 */
using UnityEngine;

public class CameraEffectsUseImage : CameraEffectsBase
{
	public GameObject[] images;

	protected override bool doRender(float depth)
	{
		// With no images the base is skipped, so the camera is left untouched.
		if (this.images.Length > 0 && base.doRender(depth))
		{
			foreach (GameObject image in this.images)
			{
				image.SetActive(this.mCamera.enabled);
			}
			return true;
		}
		return false;
	}
}

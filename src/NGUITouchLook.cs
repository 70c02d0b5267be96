/// <summary>
/// The touch look control: whether the player's drags turn the camera. Aim assists turn it off
/// while they steer the camera.
/// </summary>
public static class NGUITouchLook
{
	public static bool CanControlLook = true;
}

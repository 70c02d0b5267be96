/// <summary>
/// The on-screen controls' link to the player.
/// </summary>
public static class NGUIControl
{
	/// <summary>
	/// The player's event handler the controls drive; set when the controls start.
	/// </summary>
	public static FPSEventHandler player;

	/// <summary>
	/// Points the controls at the scene's player event handler when they have none (or theirs was
	/// destroyed with its scene), and returns it.
	/// </summary>
	internal static FPSEventHandler Bind()
	{
		if (player == null)
		{
			player = FPSEventHandler.PlayerEventHandler;
		}
		return player;
	}
}

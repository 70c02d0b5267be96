/// <summary>
/// Integer constants shared with the PlayMaker FSMs; the values are the ones the FSM variables
/// hold.
/// </summary>
public static class FSM_Enum
{
	/// <summary>
	/// Values of the global "GameMode": which kind of map is played.
	/// </summary>
	public static class GameMode
	{
		public const int Story = 0;
		public const int Fruit = 1;
		public const int Infinity = 2;
	}

	/// <summary>
	/// Screens that FSMs.FinishGame can ask to open once the game is over.
	/// </summary>
	public static class UI
	{
		public const int RemindUpgrade = 0;
		public const int Show7Day = 1;
	}
}

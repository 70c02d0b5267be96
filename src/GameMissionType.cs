/// <summary>
/// Mission goals of a map (the Mission1 and Mission2 columns of the maps table). Each name is also
/// the localization key of the goal's text, which takes the map's target as {0}.
/// </summary>
public enum GameMissionType
{
	/// <summary>
	/// Kill every enemy.
	/// </summary>
	KillAll,

	/// <summary>
	/// Kill {0} enemies.
	/// </summary>
	KillCount,

	/// <summary>
	/// Make {0} headshots.
	/// </summary>
	Headshot,

	/// <summary>
	/// Finish within {0} seconds.
	/// </summary>
	TimeLimit,

	/// <summary>
	/// Keep the hostages alive.
	/// </summary>
	SaveHostage,

	/// <summary>
	/// Score {0} points.
	/// </summary>
	Points,

	/// <summary>
	/// Survive {0} waves.
	/// </summary>
	SurviveWaves
}

/// <summary>
/// Rules of a level (the LevelMode column of the maps table).
/// </summary>
public enum LevelMode
{
	/// <summary>
	/// Ordinary fight: every hit counts.
	/// </summary>
	Normal,

	/// <summary>
	/// Zombies die only from close-combat hits to the head.
	/// </summary>
	Zombie,

	/// <summary>
	/// Fruit mode played against the clock.
	/// </summary>
	FruitTime,

	/// <summary>
	/// Fruit mode played on the player's health.
	/// </summary>
	FruitHP
}

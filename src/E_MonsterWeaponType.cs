/// <summary>
/// The weapon a monster attacks with (a column of the monster table, by member name).
/// </summary>
public enum E_MonsterWeaponType
{
	/// <summary>Claws and teeth.</summary>
	None,
	/// <summary>A melee weapon.</summary>
	Melee,
	/// <summary>A gun firing bullets.</summary>
	Gun,
}

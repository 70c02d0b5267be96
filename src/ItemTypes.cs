/// <summary>
/// Kinds of goods in the arsenal. The weapon kinds are also the weapon slots; the names are the
/// values of the Type column of the guns table and of the ForcibleWeapon column of the maps table.
/// </summary>
public enum ItemTypes
{
	PrimaryWeapon,
	SecondaryWeapon,
	RPG,
	Ally,
	Item,
	/// <summary>
	/// No kind; a map whose ForcibleWeapon is None forces no weapon. Not first, so the default
	/// kind (that of a gun made in code) is PrimaryWeapon.
	/// </summary>
	None
}

/// <summary>
/// Game mode of a map (the Infinity column of the maps table): story chapters, fruit mode and
/// endless mode.
/// </summary>
public enum MapMode
{
	Chapter = 0,
	Fruit = 1,
	Infinity = 2
}

// Stand-in for the SQLite kit (DataRow): one result row, cells by column name.
using System.Collections.Generic;

/// <summary>
/// The cells of a row by column name; an unknown column reads as null.
/// </summary>
public class DataRow
{
	private readonly Dictionary<string, object> cells = new Dictionary<string, object>();

	public object this[string column]
	{
		get
		{
			object value;
			return cells.TryGetValue(column, out value) ? value : null;
		}
		set
		{
			cells[column] = value;
		}
	}
}

// Stand-in for the SQLite kit (DataTable): a query's result set.
using System.Collections.Generic;

/// <summary>
/// Column names in result order and one <see cref="DataRow"/> per result row.
/// </summary>
public class DataTable
{
	public List<string> Columns { get; private set; }

	public List<DataRow> Rows { get; private set; }

	public DataTable()
	{
		Columns = new List<string>();
		Rows = new List<DataRow>();
	}
}

// Stand-in for the SQLite kit (SqliteDatabase): runs queries on a database file in StreamingAssets.
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// A database file under <c>Application.streamingAssetsPath</c>. Each query opens the file, runs
/// and closes it again.
/// </summary>
public class SqliteDatabase
{
	private readonly string path;

	/// <summary>
	/// Opens <c>StreamingAssets/dbName</c>; the flag is ignored (the file is used in place, never
	/// copied).
	/// </summary>
	public SqliteDatabase(string dbName, bool flag)
	{
		path = Path.Combine(Application.streamingAssetsPath, dbName);
		if (!File.Exists(path))
			throw new FileNotFoundException("Database not found", path);
	}

	/// <summary>
	/// Runs the SQL and returns its result set (empty for a statement without one). Cells are
	/// int for INTEGER, float for REAL, string for TEXT and null for NULL, by the value's storage
	/// class (SQLite stores each value in the class its column declares).
	/// </summary>
	public DataTable ExecuteQuery(string query)
	{
		DataTable table = new DataTable();
		SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
		builder.DataSource = path;
		builder.Pooling = false;
		using (SqliteConnection connection = new SqliteConnection(builder.ToString()))
		{
			connection.Open();
			using (SqliteCommand command = connection.CreateCommand())
			{
				command.CommandText = query;
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					for (int i = 0; i < reader.FieldCount; i++)
						table.Columns.Add(reader.GetName(i));
					while (reader.Read())
					{
						DataRow row = new DataRow();
						for (int i = 0; i < reader.FieldCount; i++)
							row[table.Columns[i]] = Cell(reader, i);
						table.Rows.Add(row);
					}
				}
			}
		}
		return table;
	}

	private static object Cell(SqliteDataReader reader, int i)
	{
		if (reader.IsDBNull(i))
			return null;
		object value = reader.GetValue(i);
		if (value is long)
			return (int)(long)value;
		if (value is double)
			return (float)(double)value;
		return value;
	}
}

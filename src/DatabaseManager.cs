/*
 * Turns SQL query results into typed objects. One SqliteDatabase on "FPS03.db" is opened when
 * Instance is first used. Each result column is matched by name to a writable public property on a
 * new T, and the cell value is copied in, with enum properties parsed from either a number or a
 * name. The public helpers build SQL text and call QuerySelectMany or QuerySelectOne. String
 * filter values go through Escape inside single quotes, while table names are placed into the SQL
 * text directly.
 */
using System;
using System.Reflection;

/// <summary>
/// Please use SqliteDatabase to do the basic SQLite queries.
/// </summary>
public class DatabaseManager
{
    private static DatabaseManager instance;
    SqliteDatabase db;

    public DatabaseManager()
    {
        db = new SqliteDatabase("FPS03.db", false);
    }

    /// <summary>
    /// The first access creates the instance, and with it the database connection; later calls
    /// reuse it.
    /// </summary>
    public static DatabaseManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DatabaseManager();
            }
            return instance;
        }
    }


    /// <summary>
    /// Returns null rather than an empty array when the query yields no rows, so callers must check
    /// for null. Columns with no matching writable property are skipped without error.
    /// </summary>
    public static T[] QuerySelectMany<T>(string sql) where T : new()
    {
        T[] result = null;
        DataTable table = Instance.db.ExecuteQuery(sql);
        int rowCount = table.Rows.Count;
        if (rowCount > 0)
        {
            result = new T[rowCount];
            int columnCount = table.Columns.Count;
            for (int i = 0; i < rowCount; i++)
            {
                T res = new T();
                for (int j = 0; j < columnCount; j++)
                {
                    // The property lookup uses the column name as given, and by default reflection
                    // matches names case-sensitively. For a query that returns two columns with
                    // the same name, both are written in column order, so the later one wins.
                    PropertyInfo prop = res.GetType().GetProperty(table.Columns[j]);
                    if (prop != null && prop.CanWrite)
                    {
                        bool isEnum = typeof(System.Enum).IsAssignableFrom(prop.PropertyType);
                        if (isEnum)
                        {
                            string value = table.Rows[i][table.Columns[j]].ToString();
                            int enumValue = 0;
                            // A numeric cell such as "2" becomes enum value 2 through
                            // Enum.ToObject. Any other text is parsed as a member name, and
                            // Enum.Parse throws if that name is unknown.
                            if (int.TryParse(value, out enumValue))
                            {
                                var e = Enum.ToObject(prop.PropertyType, enumValue);
                                prop.SetValue(res, e, null);
                            }
                            else
                            {
                                prop.SetValue(res, Enum.Parse(prop.PropertyType, value), null);
                            }
                        }
                        else
                        {
                            // The cell value is passed without conversion, so its runtime type has
                            // to be one reflection accepts for the property.
                            prop.SetValue(res, table.Rows[i][table.Columns[j]], null);
                        }
                    }
                }

                result[i] = res;
            }
        }

        return result;
    }

    /// <summary>
    /// Maps only the first row; extra rows are ignored. With no rows it returns default(T), which
    /// is null for class types.
    /// </summary>
    public static T QuerySelectOne<T>(string sql) where T : new()
    {
        DataTable table = Instance.db.ExecuteQuery(sql);
        int rowCount = table.Rows.Count;
        if (rowCount > 0)
        {
            int columnCount = table.Columns.Count;
            T res = new T();
            for (int i = 0; i < columnCount; i++)
            {
                PropertyInfo prop = res.GetType().GetProperty(table.Columns[i]);
                if (prop != null && prop.CanWrite)
                {
                    bool isEnum = typeof(System.Enum).IsAssignableFrom(prop.PropertyType);
                    if (isEnum)
                    {
                        // Every enum cell goes through Enum.Parse here. Enum.Parse also accepts
                        // numeric strings, so "2" and a member name both work.
                        prop.SetValue(res, Enum.Parse(prop.PropertyType, table.Rows[0][table.Columns[i]].ToString()), null);
                    }
                    else
                    {
                        prop.SetValue(res, table.Rows[0][table.Columns[i]], null);
                    }
                }
            }
 
            return res;
        }

        return default(T);
    }

    /// <summary>
    /// Escapes a value for use inside a single-quoted SQL literal.
    /// </summary>
    private static string Escape(string value)
    {
        // Doubles each single quote, so O'Brien becomes O''Brien inside the literal. Null stays
        // null.
        return value == null ? null : value.Replace("'", "''");
    }

    public static T GetByIdAndTable<T>(string id, string table) where T : new()
    {
        string sql = string.Format("select * from {0} a where id = '{1}';", table, Escape(id));
        return QuerySelectOne<T>(sql);
    }


    public static T[] GetManyByTable<T>(string chapterID, string levelID, string branchID, string table) where T : new()
    {

        // Rows come back ordered by WaveID.
        string sql = string.Format(@"select * from {0} a where ChapterID = '{1}' and LevelID = '{2}' and BranchID = '{3}' order by WaveID",
            table, Escape(chapterID), Escape(levelID), Escape(branchID));

        return QuerySelectMany<T>(sql);
    }

    /// <summary>
    /// 获取无尽模式下一关的怪物波次信息
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="chapterID"></param>
    /// <param name="levelID"></param>
    /// <param name="branchID"></param>
    /// <param name="table"></param>
    /// <returns></returns>
    public static T[] GetWaveByTable<T>(string chapterID, string levelID, string branchID, string table) where T : new()
    {

        // Same filter as GetManyByTable, but rows are ordered by GradeID instead of WaveID.
        string sql = string.Format(@"SELECT * FROM {0} WHERE ChapterID = '{1}' AND LevelID = '{2}' AND BranchID = '{3}' ORDER BY GradeID",
            table, Escape(chapterID), Escape(levelID), Escape(branchID));

        return QuerySelectMany<T>(sql);
    }

    public static T[] GetManyBetweenTable<T>(string tableA, string tableB, string tableC) where T : new()
    {
        // The LEFT JOINs keep every row of tableA even when tableB or tableC has no match. SELECT
        // * returns the columns of all three tables, so a shared name such as ID is resolved by
        // the last-column-wins rule in QuerySelectMany.
        string sql = string.Format(@"SELECT * FROM {0} A LEFT JOIN {1} B ON A.GradeID = B.ID LEFT JOIN {2} C ON A.Type = C.ID ORDER BY GradeID, SegmentID, PositionY",
            tableA, tableB, tableC);

        return QuerySelectMany<T>(sql);
    }

    /// <summary>
    /// table contains the key scene
    /// </summary>
    /// <param name="sceneID"></param>
    /// <param name="table"></param>
    /// <returns></returns>
    public static T[] GetManyByTable<T>(string sceneID, string table) where T : new()
    {

        string sql = string.Format(@"select * from {0} a where SceneID = '{1}' ;",
            table, Escape(sceneID));
        return QuerySelectMany<T>(sql);
    }

    public static T[] GetAllByTable<T>(string table) where T : new()
    {
        // Returns every row of the table, ordered by ID.
        string sql = string.Format(@"select * from {0} order by ID",
            table);
        return QuerySelectMany<T>(sql);
    }

}

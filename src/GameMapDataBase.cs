using System.Collections.Generic;

/// <summary>
/// Every map of the game, read once from the "GameMaps" table and grouped by mode into chapter
/// tables: chapter key to the chapter's maps, chapters by number, maps by unlock index and branch.
/// </summary>
public class GameMapDataBase
{
	private const string Table = "GameMaps";

	private static GameMapDataBase instance;

	public Dictionary<string, List<GameMapModel>> chapterMaps = new Dictionary<string, List<GameMapModel>>();
	public Dictionary<string, List<GameMapModel>> fruitChapterMaps = new Dictionary<string, List<GameMapModel>>();
	public Dictionary<string, List<GameMapModel>> infinityChapterMaps = new Dictionary<string, List<GameMapModel>>();

	/// <summary>
	/// Loaded from the database on first use.
	/// </summary>
	public static GameMapDataBase Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameMapDataBase();
			}
			return instance;
		}
	}

	private GameMapDataBase()
	{
		GameMapModel[] rows = DatabaseManager.GetAllByTable<GameMapModel>(Table);
		List<GameMapModel> maps = rows == null ? new List<GameMapModel>() : new List<GameMapModel>(rows);
		// Sorting first lets each dictionary take its chapters, and each list its maps, in order.
		maps.Sort((a, b) =>
		{
			int order = a.ChapterValue.CompareTo(b.ChapterValue);
			if (order == 0)
			{
				order = a.UnLockIndex.CompareTo(b.UnLockIndex);
			}
			if (order == 0)
			{
				order = a.Branch.CompareTo(b.Branch);
			}
			return order;
		});
		foreach (GameMapModel map in maps)
		{
			Dictionary<string, List<GameMapModel>> table = TableOf(map.Infinity);
			List<GameMapModel> chapter;
			if (!table.TryGetValue(map.Chapter, out chapter))
			{
				chapter = new List<GameMapModel>();
				table.Add(map.Chapter, chapter);
			}
			chapter.Add(map);
		}
	}

	/// <summary>
	/// The chapter table of a mode.
	/// </summary>
	private Dictionary<string, List<GameMapModel>> TableOf(MapMode mode)
	{
		switch (mode)
		{
			case MapMode.Fruit:
				return fruitChapterMaps;
			case MapMode.Infinity:
				return infinityChapterMaps;
			default:
				return chapterMaps;
		}
	}
}

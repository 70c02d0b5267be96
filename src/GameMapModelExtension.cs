using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Chapter keys and map look-ups. A chapter key is "Chapter" followed by the chapter number, e.g.
/// "Chapter2" for chapter 2; each mode numbers its chapters from 1.
/// </summary>
public static class GameMapModelExtension
{
	private const string ChapterPrefix = "Chapter";

	/// <summary>
	/// Chapter number of a chapter key: "Chapter2" gives 2.
	/// </summary>
	public static int ToChapterValue(this string chapter)
	{
		return int.Parse(chapter.Substring(ChapterPrefix.Length), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Chapter key of a chapter number: 2 gives "Chapter2".
	/// </summary>
	public static string ToChapterString(this int chapter)
	{
		return ChapterPrefix + chapter.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The map of a chapter at the given unlock index and branch. Throws KeyNotFoundException when
	/// the chapter or the map is absent.
	/// </summary>
	public static GameMapModel GetMap(this Dictionary<string, List<GameMapModel>> maps, int chapter, int level, int branch)
	{
		List<GameMapModel> chapterMaps;
		if (maps.TryGetValue(chapter.ToChapterString(), out chapterMaps))
		{
			GameMapModel map = chapterMaps.Find(m => m.UnLockIndex == level && m.Branch == branch);
			if (map != null)
			{
				return map;
			}
		}
		throw new KeyNotFoundException(string.Format("No map at chapter {0}, level {1}, branch {2}", chapter, level, branch));
	}
}

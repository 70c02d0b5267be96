/// <summary>
/// Keys of the one-time checks claimed through CACHE.DoCache.
/// </summary>
public enum CACHE_ENUM
{
	/// <summary>
	/// The story chapter check of the map screen.
	/// </summary>
	CheckStoryChapter,

	/// <summary>
	/// The sale offered once per run at start-up.
	/// </summary>
	StartupSale
}

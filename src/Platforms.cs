/// <summary>
/// The platform the game runs on, from the build's platform symbols (an Android build unless one
/// says otherwise).
/// </summary>
public static class Platforms
{
#if UNITY_EDITOR
	private static readonly Platform current = Platform.Editor;
#elif UNITY_IPHONE || UNITY_IOS
	private static readonly Platform current = Platform.IOS;
#else
	private static readonly Platform current = Platform.Android;
#endif

	/// <summary>
	/// True when the running platform is one of platforms.
	/// </summary>
	public static bool Is(params Platform[] platforms)
	{
		foreach (Platform platform in platforms)
		{
			if (platform == current)
				return true;
		}
		return false;
	}
}

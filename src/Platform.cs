/// <summary>
/// Platforms the game builds for; PlatformsFixBase lists them to choose per-platform fixes.
/// </summary>
public enum Platform
{
	Android,
	IOS,
	Editor
}

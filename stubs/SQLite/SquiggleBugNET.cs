// Stand-in for the SQLite kit (SquiggleBugNET.Database): only the namespace, which the game imports without using it.
namespace SquiggleBugNET.Database
{
	/// <summary>
	/// Makes the namespace visible to assemblies referencing the stand-ins.
	/// </summary>
	internal static class DatabaseNamespace
	{
	}
}

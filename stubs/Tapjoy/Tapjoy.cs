// Stand-in for the Tapjoy SDK (Tapjoy): only the namespace, which the game imports without using it.
namespace Tapjoy
{
	/// <summary>
	/// Makes the namespace visible to assemblies referencing the stand-ins.
	/// </summary>
	internal static class TapjoyNamespace
	{
	}
}

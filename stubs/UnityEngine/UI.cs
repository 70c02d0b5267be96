// Stand-in for the Unity engine (UnityEngine.UI): the namespace only; the game imports it but uses nothing from it.
namespace UnityEngine.UI
{
	/// <summary>Holds the namespace in the compiled assembly (an empty namespace would not be seen by other assemblies).</summary>
	internal static class NamespaceHolder
	{
	}
}

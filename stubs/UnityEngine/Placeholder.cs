// Stand-in for the Unity engine (UnityEngine): placeholder until the engine types are written.
namespace UnityEngine
{
}

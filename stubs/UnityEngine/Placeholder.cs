// Stand-in for the Unity engine (UnityEngine.dll): being written.
namespace UnityEngine
{
}

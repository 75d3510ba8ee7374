// Stand-in for the UnityScript/Boo runtime (Boo.Lang.Runtime, UnityScript.Lang): the two namespaces
// that RoomManager imports and the one class it builds, not the real runtime.
namespace Boo.Lang.Runtime
{
	internal static class RuntimeServices
	{
	}
}

namespace UnityScript.Lang
{
	/// <summary>UnityScript's dynamic array; RoomManager only creates one.</summary>
	public class Array
	{
	}
}

// Stand-in for the UnityScript runtime (UnityScript.Lang): the one class that RoomManager builds, not
// the real runtime.
namespace UnityScript.Lang
{
	/// <summary>UnityScript's dynamic array; RoomManager only creates one.</summary>
	public class Array
	{
	}
}

// Stand-in for the Unity engine (not Unity's code): waits for the end of the frame (nothing is drawn, so the
// coroutine goes on at its next step).
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}

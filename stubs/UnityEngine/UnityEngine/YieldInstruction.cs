// Stand-in for the Unity engine (not Unity's code): what a coroutine may wait on.
namespace UnityEngine
{
	public class YieldInstruction
	{
		internal virtual bool ready
		{
			get { return true; }
		}
	}
}

// Stand-in for the Unity engine (not Unity's code): where a touch is in its life; Ended and Canceled: the finger
// has left the screen.
namespace UnityEngine
{
	public enum TouchPhase
	{
		Ended,
		Canceled
	}
}

// Stand-in for the Unity engine (not Unity's code): the device's pointers. There is no device here: a finger
// touches the screen only where a host lifts one (EngineLoop.Touch), and the mouse buttons are up.
namespace UnityEngine
{
	public static partial class Input
	{
		public static int touchCount
		{
			get { return FrameTouches().Count; }
		}

		public static Touch GetTouch(int index)
		{
			return FrameTouches()[index];
		}

		public static bool GetMouseButton(int button)
		{
			return false;
		}

		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}
	}
}

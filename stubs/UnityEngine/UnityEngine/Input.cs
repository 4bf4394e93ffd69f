// Stand-in for the Unity engine (not Unity's code): the device's pointers. There is no device here: no finger
// touches the screen and the mouse buttons are up.
using System;

namespace UnityEngine
{
	public static class Input
	{
		public static int touchCount
		{
			get { return 0; }
		}

		public static Touch GetTouch(int index)
		{
			throw new ArgumentException("Index out of bounds.");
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

// Stand-in for the Unity engine (not Unity's code): the device's pointers. There is no device here: no finger
// touches the screen and the mouse buttons are up.
using System;

namespace UnityEngine
{
	public static class Input
	{
		/// <summary>How many fingers touch the screen: none.</summary>
		public static int touchCount
		{
			get { return 0; }
		}

		/// <summary>The touch of the index; there is none to give.</summary>
		public static Touch GetTouch(int index)
		{
			throw new ArgumentException("Index out of bounds.");
		}

		/// <summary>Whether the mouse button (0: left) is held: never.</summary>
		public static bool GetMouseButton(int button)
		{
			return false;
		}

		/// <summary>The mouse in screen pixels from the bottom left corner; it stays at the corner.</summary>
		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}
	}
}

// Stand-in for the Unity engine (not Unity's code): the device's pointers. There is no device here: a finger
// touches the screen only where a host lifts one (EngineLoop.Touch), and the mouse buttons are up.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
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

		private static readonly List<Touch> _touches = new List<Touch>();
		private static int _touchFrame = -1;

		internal static void EndTouch(Vector2 position)
		{
			if (_touchFrame != Time.frameCount + 1)
			{
				_touches.Clear();
				_touchFrame = Time.frameCount + 1;
			}
			Touch touch = new Touch();
			touch.position = position;
			touch.phase = TouchPhase.Ended;
			_touches.Add(touch);
		}

		private static List<Touch> FrameTouches()
		{
			if (_touchFrame != Time.frameCount)
			{
				_touches.Clear();
			}
			return _touches;
		}
	}
}

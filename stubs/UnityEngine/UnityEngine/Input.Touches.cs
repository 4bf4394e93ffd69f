// Stand-in for the Unity engine (not Unity's code): the touches ended during the coming frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Input
	{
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

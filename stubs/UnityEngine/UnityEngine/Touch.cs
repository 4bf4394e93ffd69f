// Stand-in for the Unity engine (not Unity's code): a finger on the screen, its point in screen pixels and its phase.
namespace UnityEngine
{
	public struct Touch
	{
		private Vector2 _position;
		private TouchPhase _phase;

		public Vector2 position
		{
			get { return _position; }
			set { _position = value; }
		}

		public TouchPhase phase
		{
			get { return _phase; }
			set { _phase = value; }
		}
	}
}

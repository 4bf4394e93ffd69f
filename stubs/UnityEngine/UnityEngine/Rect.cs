// Stand-in for the Unity engine (not Unity's code): an axis-aligned rectangle from its corner (x, y) and its size.

namespace UnityEngine
{
	public struct Rect
	{
		private float _x;
		private float _y;
		private float _width;
		private float _height;

		public Rect(float x, float y, float width, float height)
		{
			_x = x;
			_y = y;
			_width = width;
			_height = height;
		}

		public float x
		{
			get { return _x; }
		}

		public float y
		{
			get { return _y; }
		}

		public float width
		{
			get { return _width; }
		}

		public float height
		{
			get { return _height; }
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= _x && point.x < _x + _width && point.y >= _y && point.y < _y + _height;
		}

		public Vector2 size
		{
			get { return new Vector2(_width, _height); }
		}
	}
}

// Stand-in for the Unity engine (not Unity's code): the place of a UI element in the hierarchy.

namespace UnityEngine
{
	public class RectTransform : Transform
	{
		private Vector2 _anchoredPosition = Vector2.zero;

		public Vector2 anchoredPosition
		{
			get { return _anchoredPosition; }
			set { _anchoredPosition = value; }
		}

		private Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
		private Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
		private Vector2 _offsetMin = Vector2.zero;
		private Vector2 _offsetMax = Vector2.zero;

		public Vector2 anchorMin
		{
			get { return _anchorMin; }
			set { _anchorMin = value; }
		}

		public Vector2 anchorMax
		{
			get { return _anchorMax; }
			set { _anchorMax = value; }
		}

		public Vector2 offsetMin
		{
			get { return _offsetMin; }
			set { _offsetMin = value; }
		}

		public Vector2 offsetMax
		{
			get { return _offsetMax; }
			set { _offsetMax = value; }
		}

		private Vector2 _sizeDelta = Vector2.zero;
		private Vector2 _pivot = new Vector2(0.5f, 0.5f);

		public Vector2 sizeDelta
		{
			get { return _sizeDelta; }
			set { _sizeDelta = value; }
		}

		public Vector2 pivot
		{
			get { return _pivot; }
			set { _pivot = value; }
		}

		public Rect rect
		{
			get { return new Rect(-_pivot.x * _sizeDelta.x, -_pivot.y * _sizeDelta.y, _sizeDelta.x, _sizeDelta.y); }
		}
	}
}

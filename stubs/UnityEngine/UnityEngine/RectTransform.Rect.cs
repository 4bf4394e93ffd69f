// Stand-in for the Unity engine (not Unity's code): a UI element's size and pivot, and its rectangle around the pivot.
namespace UnityEngine
{
	public partial class RectTransform
	{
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

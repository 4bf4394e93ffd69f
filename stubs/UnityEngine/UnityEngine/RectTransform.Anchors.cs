// Stand-in for the Unity engine (not Unity's code): a UI element's anchors and its corners' offsets from them, kept
// as set.
namespace UnityEngine
{
	public partial class RectTransform
	{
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
	}
}

// Stand-in for the Unity engine (not Unity's code): the place of a UI element in the hierarchy.
namespace UnityEngine
{
	public partial class RectTransform : Transform
	{
		private Vector2 _anchoredPosition = Vector2.zero;

		public Vector2 anchoredPosition
		{
			get { return _anchoredPosition; }
			set { _anchoredPosition = value; }
		}
	}
}

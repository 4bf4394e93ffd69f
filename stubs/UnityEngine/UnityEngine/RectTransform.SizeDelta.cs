// Stand-in for the Unity engine (not Unity's code): the size of a UI element, kept.
namespace UnityEngine
{
	public partial class RectTransform
	{
		private Vector2 _sizeDelta = Vector2.zero;

		public Vector2 sizeDelta
		{
			get { return _sizeDelta; }
			set { _sizeDelta = value; }
		}
	}
}

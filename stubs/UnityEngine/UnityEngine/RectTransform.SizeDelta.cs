// Stand-in for the Unity engine (not Unity's code): a rect transform's size, kept as set.
namespace UnityEngine
{
	public partial class RectTransform
	{
		private Vector2 _sizeDelta;

		public Vector2 sizeDelta
		{
			get { return _sizeDelta; }
			set { _sizeDelta = value; }
		}
	}
}

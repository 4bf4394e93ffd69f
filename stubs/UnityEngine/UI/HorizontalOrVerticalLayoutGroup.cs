// Stand-in for the Unity engine (not Unity's code): a layout of children in a row or a column, with the space
// between them.
namespace UnityEngine.UI
{
	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		private float _spacing;

		public float spacing
		{
			get { return _spacing; }
			set { _spacing = value; }
		}
	}
}

// Stand-in for the Unity engine (not Unity's code): a UI element laying out its children inside its padding.
// Nothing is laid out here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour
	{
		private RectOffset _padding = new RectOffset();

		public RectOffset padding
		{
			get { return _padding; }
			set { _padding = value; }
		}
	}
}

// Stand-in for the Unity engine (not Unity's code): a UI element with a colour; it draws nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : UIBehaviour
	{
		private Color _color = Color.white;

		public Color color
		{
			get { return _color; }
			set { _color = value; }
		}

		/// <summary>The element's place in the interface (added with the element).</summary>
		public RectTransform rectTransform
		{
			get { return GetComponent<RectTransform>(); }
		}

		/// <summary>Asks the engine to draw the element again (nothing is drawn here).</summary>
		public virtual void SetAllDirty()
		{
		}
	}
}

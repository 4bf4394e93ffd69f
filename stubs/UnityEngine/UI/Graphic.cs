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

		public RectTransform rectTransform
		{
			get { return GetComponent<RectTransform>(); }
		}

		public virtual void SetAllDirty()
		{
		}

		private Material _material;

		public virtual Material material
		{
			get { return _material; }
			set { _material = value; }
		}
	}
}

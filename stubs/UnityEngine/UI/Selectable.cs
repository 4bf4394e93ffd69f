// Stand-in for the Unity engine (not Unity's code): a UI element the player can use when interactable.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		private bool _interactable = true;

		public bool interactable
		{
			get { return _interactable; }
			set { _interactable = value; }
		}

		public Image image
		{
			get { return GetComponent<Image>(); }
		}

		public Graphic targetGraphic;
	}
}

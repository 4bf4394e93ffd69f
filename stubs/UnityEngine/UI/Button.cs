// Stand-in for the Unity engine (not Unity's code): a button; a click on it, when interactable, calls its listeners.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		private ButtonClickedEvent _onClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return _onClick; }
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable)
			{
				_onClick.Invoke();
			}
		}
	}
}

// Stand-in for the Unity engine (not Unity's code): a toggle; setting a new isOn tells onValueChanged, and a
// toggle turned on in an enabled group turns the group's other toggles off. A click on it, when interactable,
// turns it over, but for the toggle that is on in a group, which stays on.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		private bool _isOn;
		private ToggleGroup _group;
		private ToggleEvent _onValueChanged = new ToggleEvent();

		public bool isOn
		{
			get { return _isOn; }
			set
			{
				if (_isOn != value)
				{
					_isOn = value;
					if (_isOn && _group != null && _group.enabled)
					{
						_group.NotifyToggleOn(this);
					}
					_onValueChanged.Invoke(value);
				}
			}
		}

		public ToggleGroup group
		{
			get { return _group; }
			set
			{
				if (_group != null)
				{
					_group.UnregisterToggle(this);
				}
				_group = value;
				if (_group != null)
				{
					_group.RegisterToggle(this);
				}
			}
		}

		public ToggleEvent onValueChanged
		{
			get { return _onValueChanged; }
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable && (!_isOn || _group == null))
			{
				isOn = !isOn;
			}
		}
	}
}

// Stand-in for the Unity engine (not Unity's code): a text input field; setting a new text tells onValueChanged.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		private string _text = string.Empty;
		private OnChangeEvent _onValueChanged = new OnChangeEvent();

		public string text
		{
			get { return _text; }
			set
			{
				string newText = value == null ? string.Empty : value;
				if (_text != newText)
				{
					_text = newText;
					_onValueChanged.Invoke(newText);
				}
			}
		}

		public OnChangeEvent onValueChanged
		{
			get { return _onValueChanged; }
		}
	}
}

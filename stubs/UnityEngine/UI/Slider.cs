// Stand-in for the Unity engine (not Unity's code): a slider; setting a new value tells onValueChanged.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		private float _value;
		private SliderEvent _onValueChanged = new SliderEvent();

		public float value
		{
			get { return _value; }
			set
			{
				if (_value != value)
				{
					_value = value;
					_onValueChanged.Invoke(value);
				}
			}
		}

		public SliderEvent onValueChanged
		{
			get { return _onValueChanged; }
		}
	}
}

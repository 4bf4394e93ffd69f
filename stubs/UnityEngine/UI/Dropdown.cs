// Stand-in for the Unity engine (not Unity's code): a drop-down list of options, one of them chosen (value);
// it keeps its options, draws nothing.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;

			public OptionData(string text)
			{
				this.text = text;
			}
		}

		private List<OptionData> _options = new List<OptionData>();
		private int _value;

		public List<OptionData> options
		{
			get { return _options; }
		}

		public int value
		{
			get { return _value; }
			set { _value = value; }
		}

		public void ClearOptions()
		{
			_options.Clear();
			_value = 0;
		}

		public void AddOptions(List<string> options)
		{
			for (int i = 0; i < options.Count; i++)
			{
				_options.Add(new OptionData(options[i]));
			}
		}
	}
}

// Stand-in for the Unity engine (not Unity's code): a drop-down list of options; it keeps its
// options, draws nothing.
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

		public List<OptionData> options
		{
			get { return _options; }
		}

		public int value
		{
			set { }
		}

		public void ClearOptions()
		{
			_options.Clear();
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

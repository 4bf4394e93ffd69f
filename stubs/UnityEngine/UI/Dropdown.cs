// Stand-in for the Unity engine (not Unity's code): a drop-down list of options; it keeps its
// options, draws nothing.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Dropdown : Selectable
	{
		private readonly List<string> _options = new List<string>();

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
			_options.AddRange(options);
		}
	}
}

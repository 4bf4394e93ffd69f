// Stand-in for the Unity engine (not Unity's code): a group of toggles of which one at most is on while the
// group is enabled.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ToggleGroup : UIBehaviour
	{
		private readonly List<Toggle> _toggles = new List<Toggle>();

		public void RegisterToggle(Toggle toggle)
		{
			if (!_toggles.Contains(toggle))
			{
				_toggles.Add(toggle);
			}
		}

		public void UnregisterToggle(Toggle toggle)
		{
			_toggles.Remove(toggle);
		}

		public void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle other in _toggles.ToArray())
			{
				if (other != toggle)
				{
					other.isOn = false;
				}
			}
		}
	}
}

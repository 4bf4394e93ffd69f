using System.Collections.Generic;
using Signal;
using UnityEngine;
using UnityEngine.UI;

namespace UIManager
{
	public class UniqueButtonManager
	{
		private static UniqueButtonManager _instance;

		private readonly Dictionary<uint, Button> _buttons = new Dictionary<uint, Button>();

		#region Signals
		private readonly Signal<uint> _uniqueButtonAdded = new Signal<uint>();

		public Signal<uint> uniqueButtonAdded
		{
			get { return _uniqueButtonAdded; }
		}
		#endregion

		public static UniqueButtonManager instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new UniqueButtonManager();
				}
				return _instance;
			}
		}

		public void AddUniqueButton(uint id, Button button)
		{
			_buttons[id] = button;
			_uniqueButtonAdded.Execute(id);
		}

		public bool HasUniqueButton(uint id)
		{
			return _buttons.ContainsKey(id);
		}

		public Button ShowUniqueButton(uint id, bool keepListeners = true)
		{
			Button button;
			if (_buttons.TryGetValue(id, out button))
			{
				if (!keepListeners)
				{
					button.onClick.RemoveAllListeners();
				}
				button.gameObject.SetActive(true);
			}
			return button;
		}

		public void HideUniqueButton(uint id)
		{
			Button button;
			if (_buttons.TryGetValue(id, out button))
			{
				button.gameObject.SetActive(false);
			}
		}

		public void ChangeColorUniqueButton(uint id, Color color)
		{
			Button button;
			if (_buttons.TryGetValue(id, out button))
			{
				button.GetComponent<Image>().color = color;
			}
		}

		public void Dispose()
		{
			foreach (Button button in _buttons.Values)
			{
				if (button != null)
				{
					button.onClick.RemoveAllListeners();
				}
			}
			_buttons.Clear();
			_uniqueButtonAdded.Dispose();
		}
	}
}

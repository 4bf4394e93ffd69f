using System.Collections.Generic;
using Signal;
using UnityEngine;
using UnityEngine.UI;

namespace UIManager
{
	/// <summary>
	/// The buttons of the interface that exist once, each under its id (Prisaro.Type.Enum.UniqueButtonId): views
	/// add them, anyone (quests' scenario nodes, mediators) shows them to listen to their clicks, hides or colours
	/// them by id.
	/// </summary>
	public class UniqueButtonManager
	{
		private static UniqueButtonManager _instance;

		private readonly Dictionary<uint, Button> _buttons = new Dictionary<uint, Button>();

		#region Signals
		private readonly Signal<uint> _uniqueButtonAdded = new Signal<uint>();

		/// <summary>A button was added, with its id.</summary>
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

		/// <summary>Keeps the button under the id and tells it with uniqueButtonAdded.</summary>
		public void AddUniqueButton(uint id, Button button)
		{
			_buttons[id] = button;
			_uniqueButtonAdded.Execute(id);
		}

		public bool HasUniqueButton(uint id)
		{
			return _buttons.ContainsKey(id);
		}

		/// <summary>
		/// Shows the button of the id and gives it (null when none has the id); unless keepListeners, the
		/// listeners that its clicks had are removed first, so the caller's are the only ones.
		/// </summary>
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

		/// <summary>Colours the image of the button of the id.</summary>
		public void ChangeColorUniqueButton(uint id, Color color)
		{
			Button button;
			if (_buttons.TryGetValue(id, out button))
			{
				button.GetComponent<Image>().color = color;
			}
		}

		/// <summary>
		/// Removes the click listeners of every button (they hold delegates of the going scene), forgets the
		/// buttons and unbinds the listeners.
		/// </summary>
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

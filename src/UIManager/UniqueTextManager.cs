using System.Collections.Generic;
using Signal;
using UnityEngine;
using UnityEngine.UI;

namespace UIManager
{
	/// <summary>
	/// The texts of the interface that exist once, each under its id (Prisaro.Type.Enum.UniqueTextId): views
	/// add them, anyone (quests' scenario nodes, mediators) shows, hides, writes or colours them by id.
	/// </summary>
	public class UniqueTextManager
	{
		private static UniqueTextManager _instance;

		private readonly Dictionary<uint, Text> _texts = new Dictionary<uint, Text>();

		#region Signals
		private readonly Signal<uint> _uniqueTextAdded = new Signal<uint>();

		/// <summary>A text was added, with its id.</summary>
		public Signal<uint> uniqueTextAdded
		{
			get { return _uniqueTextAdded; }
		}
		#endregion

		public static UniqueTextManager instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new UniqueTextManager();
				}
				return _instance;
			}
		}

		/// <summary>Keeps the text under the id and tells it with uniqueTextAdded.</summary>
		public void AddUniqueText(uint id, Text text)
		{
			_texts[id] = text;
			_uniqueTextAdded.Execute(id);
		}

		public bool HasUniqueText(uint id)
		{
			return _texts.ContainsKey(id);
		}

		/// <summary>Shows the text of the id and gives it (null when none has the id).</summary>
		public Text ShowUniqueText(uint id)
		{
			Text text;
			if (_texts.TryGetValue(id, out text))
			{
				text.gameObject.SetActive(true);
			}
			return text;
		}

		public void HideUniqueText(uint id)
		{
			Text text;
			if (_texts.TryGetValue(id, out text))
			{
				text.gameObject.SetActive(false);
			}
		}

		/// <summary>Writes the value in the text of the id.</summary>
		public void UpdateUniqueText(uint id, string value)
		{
			Text text;
			if (_texts.TryGetValue(id, out text))
			{
				text.text = value;
			}
		}

		public void ChangeColorUniqueText(uint id, Color color)
		{
			Text text;
			if (_texts.TryGetValue(id, out text))
			{
				text.color = color;
			}
		}

		/// <summary>Forgets every text and unbinds the listeners (the scene goes).</summary>
		public void Dispose()
		{
			_texts.Clear();
			_uniqueTextAdded.Dispose();
		}
	}
}

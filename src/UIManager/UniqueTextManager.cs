using System.Collections.Generic;
using Signal;
using UnityEngine;
using UnityEngine.UI;

namespace UIManager
{
	public class UniqueTextManager
	{
		private static UniqueTextManager _instance;

		private readonly Dictionary<uint, Text> _texts = new Dictionary<uint, Text>();

		#region Signals
		private readonly Signal<uint> _uniqueTextAdded = new Signal<uint>();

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

		public void AddUniqueText(uint id, Text text)
		{
			_texts[id] = text;
			_uniqueTextAdded.Execute(id);
		}

		public bool HasUniqueText(uint id)
		{
			return _texts.ContainsKey(id);
		}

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

		public void Dispose()
		{
			_texts.Clear();
			_uniqueTextAdded.Dispose();
		}
	}
}

using System.Collections.Generic;
using Signal;
using UnityEngine;
using UnityEngine.UI;

namespace UIManager
{
	public class UniqueImageManager
	{
		private static UniqueImageManager _instance;

		private readonly Dictionary<uint, Image> _images = new Dictionary<uint, Image>();

		#region Signals
		private readonly Signal<uint> _uniqueImageAdded = new Signal<uint>();

		public Signal<uint> uniqueImageAdded
		{
			get { return _uniqueImageAdded; }
		}
		#endregion

		public static UniqueImageManager instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new UniqueImageManager();
				}
				return _instance;
			}
		}

		public bool HasUniqueImage(uint id)
		{
			return _images.ContainsKey(id);
		}

		public Image GetUniqueImage(uint id)
		{
			Image image;
			_images.TryGetValue(id, out image);
			return image;
		}

		public Image ShowUniqueImage(uint id)
		{
			Image image;
			if (_images.TryGetValue(id, out image))
			{
				image.gameObject.SetActive(true);
			}
			return image;
		}

		public void HideUniqueImage(uint id)
		{
			Image image;
			if (_images.TryGetValue(id, out image))
			{
				image.gameObject.SetActive(false);
			}
		}

		public void ChangeColorUniqueImage(uint id, Color color)
		{
			Image image;
			if (_images.TryGetValue(id, out image))
			{
				image.color = color;
			}
		}

		public void Dispose()
		{
			_images.Clear();
			_uniqueImageAdded.Dispose();
		}
	}
}

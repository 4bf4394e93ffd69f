using System.Collections.Generic;
using Signal;
using UnityEngine;
using UnityEngine.UI;

namespace UIManager
{
	/// <summary>
	/// The images of the interface that exist once, each under its id (Prisaro.Type.Enum.UniqueImageId): views
	/// add them, anyone (quests' scenario nodes, mediators) shows, hides, reads or colours them by id.
	/// </summary>
	public class UniqueImageManager
	{
		private static UniqueImageManager _instance;

		private readonly Dictionary<uint, Image> _images = new Dictionary<uint, Image>();

		#region Signals
		private readonly Signal<uint> _uniqueImageAdded = new Signal<uint>();

		/// <summary>An image was added, with its id.</summary>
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

		/// <summary>Keeps the image under the id and tells it with uniqueImageAdded.</summary>
		public void AddUniqueImage(uint id, Image image)
		{
			_images[id] = image;
			_uniqueImageAdded.Execute(id);
		}

		public bool HasUniqueImage(uint id)
		{
			return _images.ContainsKey(id);
		}

		/// <summary>The image of the id, as it is (null when none has the id).</summary>
		public Image GetUniqueImage(uint id)
		{
			Image image;
			_images.TryGetValue(id, out image);
			return image;
		}

		/// <summary>Shows the image of the id and gives it (null when none has the id).</summary>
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

		/// <summary>Forgets every image and unbinds the listeners (the scene goes).</summary>
		public void Dispose()
		{
			_images.Clear();
			_uniqueImageAdded.Dispose();
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace UIManager
{
	public class UniqueUIPartManager
	{
		private static UniqueUIPartManager _instance;

		private readonly Dictionary<uint, RectTransform> _rectTransforms = new Dictionary<uint, RectTransform>();

		public static UniqueUIPartManager instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new UniqueUIPartManager();
				}
				return _instance;
			}
		}

		public void AddUniqueRectTransform(uint id, RectTransform rectTransform)
		{
			_rectTransforms[id] = rectTransform;
		}

		public RectTransform ShowUniqueRectTransform(uint id)
		{
			RectTransform rectTransform;
			if (_rectTransforms.TryGetValue(id, out rectTransform))
			{
				rectTransform.gameObject.SetActive(true);
			}
			return rectTransform;
		}

		public void HideUniqueRectTransform(uint id)
		{
			RectTransform rectTransform;
			if (_rectTransforms.TryGetValue(id, out rectTransform))
			{
				rectTransform.gameObject.SetActive(false);
			}
		}

		public void Dispose()
		{
			_rectTransforms.Clear();
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace UIManager
{
	/// <summary>
	/// The parts of the interface that exist once and are put over other elements (the tutorial's arrow, halo,
	/// info frame: UniqueRectTransformsUIPart), each under its id: views add them, quests' scenario nodes show
	/// them to highlight an element and hide them by id.
	/// </summary>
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

		/// <summary>Keeps the part under the id.</summary>
		public void AddUniqueRectTransform(uint id, RectTransform rectTransform)
		{
			_rectTransforms[id] = rectTransform;
		}

		/// <summary>Shows the part of the id and gives it to be placed (null when none has the id).</summary>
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

		/// <summary>Forgets every part (the scene goes).</summary>
		public void Dispose()
		{
			_rectTransforms.Clear();
		}
	}
}

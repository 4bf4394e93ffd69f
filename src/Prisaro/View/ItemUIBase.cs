using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class ItemUIBase : MonoBehaviour
	{
		public Text itemNameText;
		public Image itemThumbnailImage;
		public GameObject selectedRoot;

		private string _itemThumbnailName;

		public bool isSelected
		{
			get { return selectedRoot.activeSelf; }
			set { selectedRoot.SetActive(value); }
		}

		public string itemName
		{
			get { return itemNameText.text; }
			set { itemNameText.text = value; }
		}

		public Sprite itemThumbnail
		{
			get { return itemThumbnailImage.sprite; }
			set { itemThumbnailImage.sprite = value; }
		}

		public string itemThumbnailName
		{
			get { return _itemThumbnailName; }
			set { _itemThumbnailName = value; }
		}
	}
}

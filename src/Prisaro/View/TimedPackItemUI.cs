using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class TimedPackItemUI : MonoBehaviour
	{
		public Image thumbnailImage;
		public Text nameText;
		public Text amountText;

		public void UpdateItem(Sprite thumbnail, string itemName, int amount)
		{
			thumbnailImage.sprite = thumbnail;
			nameText.text = itemName;
			amountText.gameObject.SetActive(amount > 0);
			amountText.text = string.Format("x {0}", amount);
		}
	}
}

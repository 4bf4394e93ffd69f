using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.View.RewardGroup
{
	public class RewardView : MonoBehaviour
	{
		public Text softCurrencyText;
		public Text hardCurrencyText;
		public Image itemImage;

		public void SetReward(int softCurrency, int hardCurrency, Sprite item)
		{
			softCurrencyText.text = softCurrency.ToString();
			softCurrencyText.gameObject.SetActive(softCurrency > 0);
			hardCurrencyText.text = hardCurrency.ToString();
			hardCurrencyText.gameObject.SetActive(hardCurrency > 0);
			itemImage.sprite = item;
			itemImage.gameObject.SetActive(item != null);
		}
	}
}

using Prisaro.Type;
using UIManager;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class PriceUI : MonoBehaviour
	{
		public Text priceText;
		public GameObject softCurrencyIcon;
		public GameObject hardCurrencyIcon;

		public void SetPrice(Price price, uint discount)
		{
			softCurrencyIcon.SetActive(price.isSoftCurrency && !price.isRealCurrency);
			hardCurrencyIcon.SetActive(price.isHardCurrency && !price.isRealCurrency);
			if (price.isRealCurrency)
			{
				priceText.text = price.formattedRealCurrency;
			}
			else
			{
				priceText.text = StringFormatter.FormatPrice(price.Discounted(discount));
			}
		}
	}
}

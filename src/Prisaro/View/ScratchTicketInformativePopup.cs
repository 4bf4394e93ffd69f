/*
 * Shows a currency amount in the element registered as "CurrencyText" and swaps the icon to match.
 * Each update method formats the quantity as a price and sets the hard or soft currency sprite.
 */
using UIManager;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class ScratchTicketInformativePopup : StandardPopup
	{
		[SerializeField]
		private Image _currencyImage;

		[SerializeField]
		private Sprite _hardCurrencySprite;

		[SerializeField]
		private Sprite _softCurrencySprite;


		public void UpdateHardCurrencyText(int hardCurrencyQuantity)
		{
			UpdateText("CurrencyText", StringFormatter.FormatPrice(hardCurrencyQuantity));
			_currencyImage.sprite = _hardCurrencySprite;
		}


		public void UpdateSoftCurrencyText(int softCurrencyQuantity)
		{
			UpdateText("CurrencyText", StringFormatter.FormatPrice(softCurrencyQuantity));
			_currencyImage.sprite = _softCurrencySprite;
		}
	}
}

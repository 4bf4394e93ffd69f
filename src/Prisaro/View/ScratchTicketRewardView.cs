using System.Collections.Generic;
using Prisaro.Type.Enum;
using UIManager;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class ScratchTicketRewardView : MonoBehaviour
	{
		[SerializeField] private List<Image> _symbolImages = new List<Image>();
		[SerializeField] private Text _currencyText;
		[SerializeField] private Image _currencyImage;

		[Space]
		[SerializeField] private List<Sprite> _symbolSprites = new List<Sprite>();
		[SerializeField] private Sprite _hardCurrencySprite;
		[SerializeField] private Sprite _softCurrencySprite;

		public void Initialize(bool isGolden, ScratchTicketSymbolType symbolType, int symbolCount, int hardCurrency, int softCurrency)
		{
			Sprite symbol = _symbolSprites[(int)symbolType];

			for (int i = 0; i < _symbolImages.Count; i++)
			{
				_symbolImages[i].sprite = symbol;
				_symbolImages[i].gameObject.SetActive(i < symbolCount);
			}

			_currencyText.text = StringFormatter.FormatPrice(isGolden ? hardCurrency : softCurrency);
			_currencyImage.sprite = isGolden ? _hardCurrencySprite : _softCurrencySprite;
		}
	}
}

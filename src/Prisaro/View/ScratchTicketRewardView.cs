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
		[SerializeField] private Sprite _horseSaphirMaskSprite;
		[SerializeField] private Sprite _horseGoldenMaskSprite;
		[SerializeField] private Sprite _horseWoodMaskSprite;
		[SerializeField] private Sprite _horseShoeSprite;
		[SerializeField] private Sprite _hardCurrencySprite;
		[SerializeField] private Sprite _softCurrencySprite;

		public void Initialize(bool isGolden, ScratchTicketSymbolType symbolType, int symbolCount, int hardCurrency, int softCurrency)
		{
			Sprite symbol = null;

			switch (symbolType)
			{
				case ScratchTicketSymbolType.SAPHIR_MASK:
					symbol = _horseSaphirMaskSprite;
					break;
				case ScratchTicketSymbolType.GOLD_MASK:
					symbol = _horseGoldenMaskSprite;
					break;
				case ScratchTicketSymbolType.WOOD_MASK:
					symbol = _horseWoodMaskSprite;
					break;
				case ScratchTicketSymbolType.HORSE_SHOE:
					symbol = _horseShoeSprite;
					break;
			}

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

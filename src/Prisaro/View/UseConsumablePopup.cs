/*
 * Shows how many of a consumable are held. With at least one it offers the consume button, and
 * otherwise a store button; the validate and quit clicks fire the inherited signals with 0.
 */
using UnityEngine;
using UnityEngine.UI;

using Prisaro.Type.Enum;

namespace Prisaro.View
{
    public class UseConsumablePopup : StandardPopup
    {
		public Button consumeButton;
		public Button openStoreButton;
		public Text quantityText;
		public Image itemImage;

		public void OnClickValidate()
		{
			validateSignal.Execute(0);
		}

		public void OnClickQuitButton()
		{
			cancelSignal.Execute(0);
		}

		public void Fill(int quantity, Sprite itemSprite)
		{
			consumeButton.gameObject.SetActive(quantity > 0);
			openStoreButton.gameObject.SetActive(quantity <= 0);

			quantityText.text = quantity.ToString();

			// A null sprite keeps whatever image was shown before.
			if (itemSprite != null)
			{
				itemImage.sprite = itemSprite;
			}
		}
    }
}

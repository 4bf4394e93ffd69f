using Prisaro.Asset;
using Prisaro.Service;
using Prisaro.Type;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class GiftBoxSendGiftFullView : SendGiftPopup
	{
		public static readonly string OTHER_ITEM_CONTENT = "OtherItemContentText";
		public static readonly string QUANTITY = "QuantityText";

		public Button sendFromInventoryButton;
		public ThumbnailUI thumbnailUI;
		public PriceUI priceUI;

		public void FillPopup(string content, string thumbnailName, Price price, uint discount, string otherItemContent, int itemQuantity, string addedItemQuantity, LoadAssetService loadAssetService)
		{
			UpdateText(InformativePopupTranslations.CONTENT, content);
			UpdateText(OTHER_ITEM_CONTENT, otherItemContent);
			UpdateText(QUANTITY, addedItemQuantity);
			thumbnailUI.Load(thumbnailName, loadAssetService);
			FillPopupPrice(price, discount);
			sendFromInventoryButton.interactable = itemQuantity > 0;
		}

		public void FillPopupPrice(Price price, uint discount)
		{
			priceUI.SetPrice(price, discount);
		}

		public void CleanResources()
		{
			thumbnailUI.Clean();
		}
	}
}

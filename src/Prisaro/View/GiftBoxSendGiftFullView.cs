using Prisaro.Asset;
using Prisaro.Service;
using Prisaro.Type;
using Signal;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class GiftBoxSendGiftFullView : GiftBoxSendGiftCutView
	{
		public static readonly string OTHER_ITEM_CONTENT = "OtherItemContentText";
		public static readonly string QUANTITY = "QuantityText";

		public Button sendFromInventoryButton;
		public Button sendFromStoreButton;
		public ThumbnailUI thumbnailUI;
		public PriceUI priceUI;

		private Signal<bool> _sendWishedItemFromInventory = new Signal<bool>();
		private Signal<bool> _sendWishedItemFromStore = new Signal<bool>();

		public Signal<bool> sendWishedItemFromInventory
		{
			get { return _sendWishedItemFromInventory; }
		}

		public Signal<bool> sendWishedItemFromStore
		{
			get { return _sendWishedItemFromStore; }
		}

		public override void Start()
		{
			base.Start();
			sendFromInventoryButton.onClick.AddListener(delegate { _sendWishedItemFromInventory.Execute(true); });
			sendFromStoreButton.onClick.AddListener(delegate { _sendWishedItemFromStore.Execute(true); });
		}

		public void FillPopup(string content, string thumbnailName, Price price, uint discount, string otherItemContent, int itemQuantity, string addedItemQuantity, LoadAssetService loadAssetService)
		{
			FillPopup(content);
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

		public override void Hide()
		{
			base.Hide();
			_sendWishedItemFromInventory.Dispose();
			_sendWishedItemFromStore.Dispose();
		}
	}
}

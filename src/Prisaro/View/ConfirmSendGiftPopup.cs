using Prisaro.Asset;
using Prisaro.Interface;
using Prisaro.Service;
using Prisaro.Type;
using UnityEngine;

namespace Prisaro.View
{
	public class ConfirmSendGiftPopup : StandardPopup, IShowLoadingPopup
	{
		public ThumbnailUI thumbnailUI;
		public PriceUI priceUI;
		public GameObject loadingRoot;

		public void FillPopupFromStore(string title, string content, Price price, int discount, string thumbnailName, LoadAssetService loadAssetService)
		{
			FillPopupFromInventory(title, content, thumbnailName, loadAssetService);
			priceUI.gameObject.SetActive(true);
			FillPopupPrice(price, (uint)discount);
		}

		public void FillPopupFromInventory(string title, string content, string thumbnailName, LoadAssetService loadAssetService)
		{
			UpdateText(InformativePopupTranslations.TITLE, title);
			UpdateText(InformativePopupTranslations.CONTENT, content);
			thumbnailUI.Load(thumbnailName, loadAssetService);
			priceUI.gameObject.SetActive(false);
			HideLoading();
		}

		public void FillPopupPrice(Price price, uint discount)
		{
			priceUI.SetPrice(price, discount);
		}

		public void ShowLoading()
		{
			loadingRoot.SetActive(true);
		}

		public void HideLoading()
		{
			loadingRoot.SetActive(false);
		}

		public void CleanResources()
		{
			thumbnailUI.Clean();
		}
	}
}

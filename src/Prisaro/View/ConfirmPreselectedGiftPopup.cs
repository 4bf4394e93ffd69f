using Prisaro.Asset;
using Prisaro.Interface;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class ConfirmPreselectedGiftPopup : StandardPopup, IShowLoadingPopup
	{
		public Image thumbnailImage;
		public GameObject loadingRoot;

		public void FillPopup(string content, Sprite thumbnail)
		{
			UpdateText(InformativePopupTranslations.CONTENT, content);
			thumbnailImage.sprite = thumbnail;
			HideLoading();
		}

		public void ShowLoading()
		{
			loadingRoot.SetActive(true);
		}

		public void HideLoading()
		{
			loadingRoot.SetActive(false);
		}
	}
}

using Prisaro.Type;
using UIManager;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class StoreItemUI : ItemUIBase
	{
		public Button buyButton;
		public Button selectButton;
		public Button wishButton;
		public Button unlockButton;
		public PriceUI priceUI;
		public Text amountText;
		public Text discountText;
		public Text unlockPriceText;
		public GameObject genericRoot;
		public GameObject unlockRoot;
		public GameObject lockedRoot;
		public GameObject unavailableRoot;
		public GameObject saleHeadband;
		public GameObject loadingPriceRoot;

		public void SetAmountUI(ItemPack itemPack)
		{
			amountText.gameObject.SetActive(itemPack != null);
			if (itemPack != null)
			{
				amountText.text = StringFormatter.FormatPrice(itemPack.hardCurrency > 0 ? itemPack.hardCurrency : itemPack.softCurrency);
			}
		}

		public void SetPriceUI(Price price, uint discount)
		{
			priceUI.SetPrice(price, discount);
		}

		public void SetDiscountUI(uint discount)
		{
			discountText.gameObject.SetActive(discount > 0);
			discountText.text = string.Format("-{0}%", discount);
		}

		public void SetUnlockPriceUI(int price)
		{
			unlockPriceText.text = StringFormatter.FormatPrice(price);
		}

		public void SetLoadingPrice(bool loading)
		{
			loadingPriceRoot.SetActive(loading);
			priceUI.gameObject.SetActive(!loading);
		}

		public void ShowSaleHeadband(bool visible)
		{
			saleHeadband.SetActive(visible);
		}

		public void ShowGenericUI()
		{
			ShowRoot(genericRoot);
		}

		public void ShowUnlockUI()
		{
			ShowRoot(unlockRoot);
		}

		public void ShowLockedUI()
		{
			ShowRoot(lockedRoot);
		}

		public void ShowUnavailableUI()
		{
			ShowRoot(unavailableRoot);
		}

		private void ShowRoot(GameObject root)
		{
			genericRoot.SetActive(root == genericRoot);
			unlockRoot.SetActive(root == unlockRoot);
			lockedRoot.SetActive(root == lockedRoot);
			unavailableRoot.SetActive(root == unavailableRoot);
		}
	}
}

using Prisaro.Asset;
using Signal;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class GiftBoxSendGiftCutView : StandardPopup
	{
		public Button storeButton;
		public Button inventoryButton;

		private Signal<bool> _showStore = new Signal<bool>();
		private Signal<bool> _showInventory = new Signal<bool>();

		public Signal<bool> showStore
		{
			get { return _showStore; }
		}

		public Signal<bool> showInventory
		{
			get { return _showInventory; }
		}

		public override void Start()
		{
			base.Start();
			storeButton.onClick.AddListener(delegate { _showStore.Execute(true); });
			inventoryButton.onClick.AddListener(delegate { _showInventory.Execute(true); });
		}

		public void FillPopup(string content)
		{
			UpdateText(InformativePopupTranslations.CONTENT, content);
		}

		public override void Hide()
		{
			base.Hide();
			_showStore.Dispose();
			_showInventory.Dispose();
		}
	}
}

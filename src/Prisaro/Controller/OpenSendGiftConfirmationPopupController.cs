using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class OpenSendGiftConfirmationPopupController : AbstractController
	{
		private GiftBoxModel _giftBoxModel;
		private InventoryModel _inventoryModel;

		public override void CreationComplete()
		{
			_giftBoxModel = GetModel<GiftBoxModel>();
			_inventoryModel = GetModel<InventoryModel>();
		}

		public override void Execute()
		{
			OpenSendGiftConfirmationPopupEvent popupEvent = GetEvent<OpenSendGiftConfirmationPopupEvent>();
			_giftBoxModel.itemToOffer = _inventoryModel.GetItemById(popupEvent.itemId);
			_giftBoxModel.slotToOffer = popupEvent.slotIndex;
			_giftBoxModel.confirmSendGiftWanted.Execute(popupEvent.isFromStore);
		}
	}
}

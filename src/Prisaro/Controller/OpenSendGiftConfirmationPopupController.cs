using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// The player chose the item to give (the event's item, from the shop, one of its cyclic slots, or the
	/// player's items): asks for the gift's confirmation.
	/// </summary>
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

using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class SendGiftItemFromInventoryController : AbstractSendGiftController
	{
		private InventoryModel _inventoryModel;

		public override void CreationComplete()
		{
			base.CreationComplete();
			_inventoryModel = GetModel<InventoryModel>();
		}

		public override void Execute()
		{
			SendGiftFromInventoryEvent giftEvent = GetEvent<SendGiftFromInventoryEvent>();
			SendGift(giftEvent.receiver, giftEvent.giftedItem, SOURCE_INVENTORY, -1);
		}

		protected override void GiftSent(Item item)
		{
			_inventoryModel.RemovePlayerItem(item.uniqueId);
		}
	}
}

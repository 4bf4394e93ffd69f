using Prisaro.Event;

namespace Prisaro.Controller
{
	public class SendGiftItemFromCyclicShopController : AbstractSendGiftController
	{
		public override void Execute()
		{
			SendGiftFromStoreEvent giftEvent = GetEvent<SendGiftFromStoreEvent>();
			SendGift(giftEvent.receiver, giftEvent.giftedItem, SOURCE_CYCLIC, giftEvent.slotId);
		}
	}
}

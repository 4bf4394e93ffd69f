using Prisaro.Event;

namespace Prisaro.Controller
{
	public class SendGiftItemFromStoreController : AbstractSendGiftController
	{
		public override void Execute()
		{
			SendGiftFromStoreEvent giftEvent = GetEvent<SendGiftFromStoreEvent>();
			SendGift(giftEvent.receiver, giftEvent.giftedItem, SOURCE_STORE, -1);
		}
	}
}

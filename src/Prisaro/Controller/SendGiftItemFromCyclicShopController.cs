using Prisaro.Event;

namespace Prisaro.Controller
{
	/// <summary>
	/// Buys the item of the event's slot of the cyclic shop (the server takes its price and closes the slot)
	/// and sends it to the event's receiver.
	/// </summary>
	public class SendGiftItemFromCyclicShopController : AbstractSendGiftController
	{
		public override void Execute()
		{
			SendGiftFromStoreEvent giftEvent = GetEvent<SendGiftFromStoreEvent>();
			SendGift(giftEvent.receiver, giftEvent.giftedItem, SOURCE_CYCLIC, giftEvent.slotId);
		}
	}
}

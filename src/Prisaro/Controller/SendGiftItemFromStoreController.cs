using Prisaro.Event;

namespace Prisaro.Controller
{
	/// <summary>
	/// Buys the event's item in the shop (the server takes its price) and sends it to the event's receiver.
	/// </summary>
	public class SendGiftItemFromStoreController : AbstractSendGiftController
	{
		public override void Execute()
		{
			SendGiftFromStoreEvent giftEvent = GetEvent<SendGiftFromStoreEvent>();
			SendGift(giftEvent.receiver, giftEvent.giftedItem, SOURCE_STORE, -1);
		}
	}
}
